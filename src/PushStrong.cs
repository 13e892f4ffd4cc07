/*
 * Applies the strong rule. DoAction destroys every other object on this cell that has the same
 * PushFloat state. When that object is also strong, this one is destroyed too.
 */
using UnityEngine;
using DG.Tweening;

public class PushStrong : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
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
            // 同类型 
            if ((this.gameObject.GetComponent<PushFloat>().enabled && item.gameObject.GetComponent<PushFloat>().enabled)
                || !this.gameObject.GetComponent<PushFloat>().enabled && !item.gameObject.GetComponent<PushFloat>().enabled)
            {
                //  排除自身
                if (this.gameObject != item.gameObject)
                {
                    // 获得两个方块 block 类型 
                    PushBlock self = this.GetComponent<PushBlock>();
                    // Each overlapping object needs a PushFloat component for the check above.
                    PushBlock other = item.GetComponent<PushBlock>();
                    // 获得两个方块移动的方向
                    Vector2 selfDir = Vector2.zero;
                    Vector2 otherDir = Vector2.zero;

                    // 强 碰到 强收回
                    if (item.gameObject.GetComponent<PushStrong>() && item.gameObject.GetComponent<PushStrong>().enabled)
                    {
                        // Two strong pieces destroy each other.
                        GameObject.Destroy(item.gameObject);
                        GameObject.Destroy(this.gameObject);

                    }
                    else
                    {
                        // Any other piece on this cell with the same float state is removed, and
                        // this one stays.
                        GameObject.Destroy(item.gameObject);
                    }
                }
            }
        }
    }
}
