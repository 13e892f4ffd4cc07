/*
 * Applies the shut rule. While enabled, the piece carries the stop tag. When disabled it keeps
 * that tag if PushStop is still enabled, and otherwise gets back the tag it had in Awake. DoAction
 * opens a shut piece against an open one on the same cell.
 */
using UnityEngine;
using DG.Tweening;

public class PushShut : MonoBehaviour
{
    private AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        clip = Resources.Load("Audio/key") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {
    }

    string originalTag;
    private void Awake()
    {
        // Awake runs before OnEnable, so this captures the tag before OnEnable replaces it.
        originalTag = this.gameObject.tag;
    }
    private void OnDisable()
    {
        // While the stop rule is still on, the piece keeps blocking; else it gets back its own tag.
        this.gameObject.tag = GetComponent<PushStop>() && GetComponent<PushStop>().enabled ? Pub.STRING_TAG_PUSH_STOP : originalTag;
    }
    private void OnEnable()
    {
        this.gameObject.tag = Pub.STRING_TAG_PUSH_STOP;
    }
    
    public void DoAction()
    {
        // A zero-size box finds the colliders at this point, including this object's own.
        Collider2D[] hit = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(0,0), 0);
        foreach (Collider2D item in hit)
        {
            // 同类型 
            if ((this.gameObject.GetComponent<PushFloat>().enabled && item.gameObject.GetComponent<PushFloat>().enabled)
                || !this.gameObject.GetComponent<PushFloat>().enabled && !item.gameObject.GetComponent<PushFloat>().enabled)
            {
                // 如果另一个物体不是 强 或者是  弱
                if (!item.gameObject.GetComponent<PushStrong>().enabled && !item.gameObject.GetComponent<PushWeak>().enabled)
                {
                    //  如果是其它类型 开
                    if (item.gameObject != this.gameObject && item.gameObject.GetComponent<PushOpen>().enabled)
                    {
                        AudioManager.Instance.Play(clip, 1f, false);
                        // Another open piece here is destroyed together with this one, and the
                        // loop stops.
                        GameObject.Destroy(item.gameObject);
                        GameObject.Destroy(this.gameObject);
                        break;
                    }
                    else if (item.gameObject == this.gameObject && item.gameObject.GetComponent<PushOpen>().enabled)
                    {
                        // A piece that is both shut and open destroys itself.
                        AudioManager.Instance.Play(clip, 1f, false);
                        GameObject.Destroy(item.gameObject);
                    }
                }
            }
        }
    }
}
