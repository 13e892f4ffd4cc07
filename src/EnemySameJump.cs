/*
 * Makes an enemy copy the player's jump and, if set up to, chase or patrol along the x axis. Each
 * frame, when alwaysInRect is set or GM.Instance.CountainPoint(jumpRect, player position) is true,
 * a Space press adds the player's jump force to this body, signed by Pub.g_gravityDown. The same
 * check sets inJumpRect, which gates horizontal movement. After that, child sprites flip with
 * gravity, and the position is held between boundaryLeft and boundaryRight when inBoundary is set.
 */
using UnityEngine;

public class EnemySameJump : MonoBehaviour
{
    public GameObject player;
    public Rect jumpRect;
    public float speed;
    public bool follow;
    public bool isAlways;
    public bool inBoundary;
    public float boundaryLeft;  //移动的左边界
    public float boundaryRight; //移动的右边界

    private bool inJumpRect;
    private bool alwaysInRect;
    /// <summary>
    /// Cached in Start and used without its own null check; the guard in Update tests the
    /// component, not this field.
    /// </summary>
    Rigidbody2D rigid;
    void Start()
    {
        if (!player)
            player = GameObject.Find("Player");

        rigid = GetComponent<Rigidbody2D>();
    }
  
    void Update()
    {
        if (!(bool)this.GetComponent<Rigidbody2D>())
            return;
        
        // inJumpRect is the previous frame's result of the area check below, so movement lags the
        // check by one frame.
        if (inJumpRect)
        {
            if (speed != 0)
            {
                if (follow)
                {
                    int dir = 0;
                    // A 0.05-unit dead zone stops jitter around the player: enemy x 3.00 and
                    // player x 3.03 give a difference of -0.03, so dir stays 0 and the enemy
                    // halts.
                    if (transform.position.x - player.transform.position.x > 0.05f)
                    {
                        dir = -1;
                    }
                    else if (transform.position.x - player.transform.position.x < -0.05f)
                    {
                        dir = 1;
                    }
                    else
                        dir = 0;


                    // In follow mode the sign of speed is dropped, so speed -2 with the player on
                    // the right still gives +2.
                    rigid.velocity = new Vector2(Mathf.Abs(speed) * dir, rigid.velocity.y);
                }
                else
                {
                    // Without follow, the signed speed is used, so a negative value moves the
                    // enemy left.
                    rigid.velocity = new Vector2(speed, rigid.velocity.y);

                }

            }
        }

        // Once isAlways has latched alwaysInRect, the rect check is skipped for the rest of this
        // object's life.
        if (alwaysInRect || GM.Instance.CountainPoint(jumpRect, player.transform.position))
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Debug.Log("跳起来" + player.GetComponent<Player>().GetGround());
                Debug.Log("跳起来sudu " + Mathf.Abs((player.GetComponent<Rigidbody2D>().velocity.y)));
                // Jumps only when both the player's and this enemy's vertical speed are under
                // 0.001, so a press while either is airborne does nothing.
                if (Mathf.Abs((player.GetComponent<Rigidbody2D>().velocity.y)) < 0.001 && Mathf.Abs((GetComponent<Rigidbody2D>().velocity.y)) < 0.001)
                {
                    // Gives a positive (upward) force under normal gravity and a negative one when
                    // gravity is flipped.
                    int gravitySign = Pub.g_gravityDown ? 1 : -1;
                    rigid.AddForce(new Vector2(0, gravitySign * player.GetComponent<Player>().GetJumpForce()));
                }
            }


            inJumpRect = true;
            if (isAlways)
                alwaysInRect = true;
        }
        else
        {
            inJumpRect = false;
        }


        // Each direct child is expected to carry a SpriteRenderer.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform child = this.transform.GetChild(i);
            if (Pub.g_gravityDown)
            {
                child.gameObject.GetComponent<SpriteRenderer>().flipY = false;
            }
            else
            {
                child.gameObject.GetComponent<SpriteRenderer>().flipY = true;
            }
        }

        if (inBoundary)
        {
            // A zero boundary counts as unset and takes the jumpRect edge. For example, rect x 2
            // and width 6 give left 2 and right 8. The value is stored, so this happens once
            // unless the edge is itself 0.
            if (boundaryLeft == 0)
                boundaryLeft = jumpRect.x;//当移动的左边界为0时
            if (boundaryRight == 0)
                boundaryRight = jumpRect.x + jumpRect.width; //当移动的右边界为0时
            if (transform.position.x < boundaryLeft)
            {
                // In level "1", only horizontal velocity is stopped, so the body can end up past
                // the edge by one frame's motion. Other levels snap the position back.
                if (Pub.g_currentLevel == "1")
                {
                    rigid.velocity = new Vector2(0, rigid.velocity.y);
                }
                else
                {
                    transform.position = new Vector3(boundaryLeft, transform.position.y, transform.position.z);
                }

            }
            if (transform.position.x > boundaryRight)
            {
                if (Pub.g_currentLevel == "1")
                {
                    rigid.velocity = new Vector2(0, rigid.velocity.y);
                    return;
                }
                transform.position = new Vector3(boundaryRight, transform.position.y, transform.position.z);
            } 
        }

    }
}
