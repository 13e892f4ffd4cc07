/*
 * Applies the sink rule. DoAction destroys each other object on this cell that has the same
 * PushFloat state, unless it has strong or swim enabled, and plays a splash effect and sound each
 * time. The sinking piece itself survives.
 */
using UnityEngine;
using DG.Tweening;

public class PushSink : MonoBehaviour
{
    private GameObject effect;
    private AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        // Effect and sound are loaded in Start, so DoAction needs Start to have run first.
        effect = Resources.Load("Prefabs/Effect/EffectSplash") as GameObject;
        clip = Resources.Load("Audio/sink") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DoAction()
    {
        // Every overlapping object needs PushFloat, PushStrong and PushSwim components, since
        // their enabled flags are read without a null check.
        Collider2D[] hit = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(0, 0), 0);
        foreach (Collider2D item in hit)
        {
            // 同类型 
            if ((this.gameObject.GetComponent<PushFloat>().enabled && item.gameObject.GetComponent<PushFloat>().enabled)
                || !this.gameObject.GetComponent<PushFloat>().enabled && !item.gameObject.GetComponent<PushFloat>().enabled)
            {
                // 如果另一个物体不是强推 说明就是其它物体
                if (!item.gameObject.GetComponent<PushStrong>().enabled && item.gameObject != this.gameObject && !item.gameObject.GetComponent<PushSwim>().enabled)
                {
                    // 陷阱 跳出粒子特效
                    GM.Instance.ShowObjectEffect(effect, transform, Pub.g_pushEffectScale, 0 , 0, Pub.g_pushEffectTime);
                    AudioManager.Instance.Play(clip, 1f, false);
                    // 砖块回收
                    GameObject.Destroy(item.gameObject);
                }
            }
        }
    }
}
