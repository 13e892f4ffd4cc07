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
    private void Awake()
    {
        originalTag = this.gameObject.tag;
    }
    private void OnDisable()
    {
        // While the shut rule is still on, the piece keeps blocking; else it gets back its own tag.
        this.gameObject.tag = GetComponent<PushShut>() && GetComponent<PushShut>().enabled ? Pub.STRING_TAG_PUSH_STOP : originalTag;
    }
    private void OnEnable()
    {
        this.gameObject.tag = Pub.STRING_TAG_PUSH_STOP;
    }
}
