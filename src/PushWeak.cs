/*
 * Applies the weak rule. DoAction destroys this object when any other object with the same
 * PushFloat state shares its cell. When that other object is also weak, it is destroyed as well. A
 * smash effect and glass sound play for each overlap found.
 */
using UnityEngine;
using DG.Tweening;

public class PushWeak : MonoBehaviour
{
    private GameObject effect;
    private AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        // Loaded in Start, so DoAction relies on Start having run.
        effect = Resources.Load("Prefabs/Effect/EffectSmash") as GameObject;
        clip = Resources.Load("Audio/glass") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DoAction()
    {
        Collider2D[] hit = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(0, 0), 0);
        foreach (Collider2D item in hit)
        {
            // 类型相同
            if ((this.gameObject.GetComponent<PushFloat>().enabled && item.gameObject.GetComponent<PushFloat>().enabled)
                || !this.gameObject.GetComponent<PushFloat>().enabled && !item.gameObject.GetComponent<PushFloat>().enabled)
            {
                // 排除自身
                if (this.gameObject != item.gameObject)
                {
                    // 遇到弱且弱 收回弱
                    if (item.gameObject.GetComponent<PushWeak>() && item.gameObject.GetComponent<PushWeak>().enabled)
                    {

                        // 陷阱 跳出粒子特效
                        GM.Instance.ShowObjectEffect(effect, transform, Pub.g_pushEffectScale, 0, 0, Pub.g_pushEffectTime);
                        // Two weak pieces on one cell remove each other.
                        AudioManager.Instance.Play(clip, 1f, false);

                        // 砖块回收
                        GameObject.Destroy(item.gameObject);
                        GameObject.Destroy(this.gameObject);

                    }
                    else
                    {
                        // 陷阱 跳出粒子特效
                        GM.Instance.ShowObjectEffect(effect, transform, Pub.g_pushEffectScale, 0, 0, Pub.g_pushEffectTime);
                        // Any other piece on this cell breaks only the weak one.
                        AudioManager.Instance.Play(clip, 1f, false);

                        // 类型不相同
                        GameObject.Destroy(this.gameObject);
                    }
                }
            }
        }
    }
}
