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

    private void Awake()
    {
        originalTag = gameObject.tag;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void OnDisable()
    {
        // An enabled PushStop keeps governing the tag, as in OnEnable; else the block gets back its own tag.
        if (GetComponent<PushStop>() && GetComponent<PushStop>().enabled)
        {
            return;
        }
        gameObject.tag = originalTag;
    }
    private void OnEnable()
    {
        // Stop takes precedence over push, so the tag is left unchanged.
        if (GetComponent<PushStop>() && GetComponent<PushStop>().enabled)
        {
            return;
        }
        gameObject.tag = Pub.STRING_TAG_PUSH_PUSH;
    }
}
