using UnityEngine;

/// <summary>
/// Tags the block as pushable while enabled, unless an enabled PushStop already governs it.
/// </summary>
public class PushPush : MonoBehaviour
{
    // Start is called before the first frame update
    string originalTag;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void OnDisable()
    {
        // Resets to the default tag, not originalTag, which is only recorded.
        gameObject.tag = Pub.STRING_TAG_DEFAULT;
    }
    private void OnEnable()
    {
        // Stop takes precedence over push, so the tag is left unchanged.
        if (GetComponent<PushStop>() && GetComponent<PushStop>().enabled)
        {
            return;
        }
        originalTag = gameObject.tag;
        gameObject.tag = Pub.STRING_TAG_PUSH_PUSH;
    }
}
