using UnityEngine;
using DG.Tweening;

/// <summary>
/// Marker rule for pieces that block pushing. It works only through the tag it sets while enabled.
/// </summary>
public class PushStop : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    string originalTag;
    private void OnDisable()
    {
        this.gameObject.tag = Pub.STRING_TAG_DEFAULT;
    }
    private void OnEnable()
    {
        originalTag = this.gameObject.tag;

        // Disabling the rule sets the tag back to the default, not to the tag stored here.
        this.gameObject.tag = Pub.STRING_TAG_PUSH_STOP;
    }
}
