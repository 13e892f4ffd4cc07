/*
 * Checks for a win. DoAction sets Pub.g_finish and opens the win dialog when an object with
 * PushPlayer enabled shares this cell and has the same PushFloat state, unless it is strong or
 * weak.
 */
using UnityEngine;
using DG.Tweening;

public class PushWin : MonoBehaviour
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
        // The hit list includes this object, so a piece that is both win and player wins on its
        // own.
        Collider2D[] hit = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(0, 0), 0);
        foreach (Collider2D item in hit)
        {
            // 类型相同
            if ((this.gameObject.GetComponent<PushFloat>().enabled && item.gameObject.GetComponent<PushFloat>().enabled)
                || !this.gameObject.GetComponent<PushFloat>().enabled && !item.gameObject.GetComponent<PushFloat>().enabled)
            {
                // 如果 另一个物体不是 强推 弱推 
                if (!item.gameObject.GetComponent<PushStrong>().enabled && !item.gameObject.GetComponent<PushWeak>().enabled)
                {
                    // 如果另一个物体是人
                    if (item.gameObject.GetComponent<PushPlayer>().enabled)
                    {
                        // Finished is set before the dialog opens.
                        Pub.g_finish = true;
                        GM.Instance.WinDialog();
                    }
                }
            }
        }
    }
}
