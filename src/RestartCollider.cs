/*
 * Sends the player back to LocationRestart when a Player-tagged collider enters this trigger at x
 * below 21.3. A black image fades in over 0.5 s, the player is stopped and moved, and after 0.1 s
 * the image fades out. canUse ignores further triggers until the whole sequence ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RestartCollider : MonoBehaviour
{
    GameObject black;
    bool canUse = true;

    private Vector3 startPos;

    // Start is called before the first frame update
    void Start()
    {
        black = GameObject.Find("ImageBlackRestart");


        //获取出生地点
        startPos = GameObject.Find("LocationRestart").transform.position;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (canUse)
        {

            if (collision.tag == Pub.STRING_TAG_PLAYER)
            {
                //在左侧触发才行
                if (collision.transform.position.x < 21.3f)
                {
                    canUse = false;

                    Sequence seq = DOTween.Sequence();

                    seq.Append(black.GetComponent<Image>().DOFade(1f, 0.5f));

                    seq.AppendCallback(delegate () {
                        // The move happens while the screen is fully black, and zeroing the
                        // velocity stops the player carrying momentum to the start point.
                        collision.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                        collision.transform.position = startPos;
                    });

                    seq.AppendInterval(0.1f);

                    seq.Append(black.GetComponent<Image>().DOFade(0f, 0.5f));

                    seq.AppendCallback(delegate () {
                        canUse = true;
                    });
                }
            }
        }
    }
}
