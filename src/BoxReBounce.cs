/*
 * Bounces the player back when it hits this box from an allowed side. On entering a collision with
 * the tagged player, the first contact point is tested against up, down, left and right in that
 * order. The first allowed side that matches plays the bounce animation and sound, may move the
 * parent, and pushes the player the opposite way. Player.IsLock marks that a push was given, so
 * further hits while still touching don't push again. Leaving the collision clears the lock.
 */
using UnityEngine;
using static Pub;
using System;
using DG.Tweening;

[Serializable]
public class BoxReBounceInfo
{
    //运动，几个方向
    public bool allow;
    /// <summary>
    /// Force given to AddForce on the player along the direction opposite the side.
    /// </summary>
    public int power = 300;
}

//这个脚本用来将玩家反弹回去
public class BoxReBounce : MonoBehaviour
{

    //各个方向弹开玩家的目标信息
    public BoxReBounceInfo up;
    public BoxReBounceInfo down;
    public BoxReBounceInfo left;
    public BoxReBounceInfo right;



    //各个方向的碰撞点（第一个）
    ContactPoint2D[] contacts = new ContactPoint2D[1];

    //是否碰撞中
    bool isDoingBounceAnim = false;

    //四个方向自己动画,上下左右
    public float moveUp;//垂直动画距离
    public float moveDown;
    public float moveLeft;
    public float moveRight;



    //音效
    public AudioClip clip;

    // Use this for initialization
    void Start()
    {
        if (clip==null)
        {
            // Loaded from a Resources folder only when no clip is set in the Inspector.
            clip = (AudioClip)Resources.Load("Audio/bumb");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This class only stores the flag for callers; its own collision code does not read it.
    /// </summary>
    public bool getDoingBounceAnim()
    {
        return isDoingBounceAnim;
    }

    public void setDoingBounceAnim(bool doing)
    {
        isDoingBounceAnim = doing;
    }



    void OnCollisionEnter2D(Collision2D collision)
    {
        // A dead player is ignored before any contact work.
        if (collision.collider.GetComponent<Player>() && collision.collider.GetComponent<Player>().IsDead)
        {
            return;
        }
        if (collision.contacts.Length == 0)
        {
            return;
        }
        // The buffer holds one contact, so only the first contact point decides the direction.
        Array.Clear(contacts, 0, contacts.Length);
        collision.GetContacts(contacts);
        //players只能碰到一个box，不会碰到第二个，所以检测的时候不能检测tag
        //物体接触方向
        if (collision.collider.tag == STRING_TAG_PLAYER)
        {
            //上
            if (up.allow && GM.Instance.CollideInDerection(contacts[0], Vector2.up))
            {
                //执行弹动画
                GM.Instance.DoBouncyAnim(transform, Vector2.up, clip);
                // A zero distance leaves the parent still; otherwise it moves by moveUp over 0.1
                // seconds, blended with other tweens on it.
                if (moveUp!=0)
                    transform.parent.DOBlendableLocalMoveBy(new Vector3(0, moveUp, 0), 0.1f);
                // The animation still plays when locked; only the push is skipped.
                if (collision.collider.GetComponent<Player>().IsLock)
                {
                    //玩家是否锁定
                    return;
                }
                // The up case pushes along Vector2.down: with power 300 the force is (0, -300).
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.down * up.power);
                collision.collider.GetComponent<Player>().IsLock = true;

                // Returning keeps the response to a single side per collision.
                return;
            }
            //下
            if (down.allow && GM.Instance.CollideInDerection(contacts[0], Vector2.down))
            {
                //执行弹动画
                GM.Instance.DoBouncyAnim(transform, Vector2.down, clip);
                if (moveDown != 0)
                    transform.parent.DOBlendableLocalMoveBy(new Vector3(0, moveDown, 0), 0.1f);

                if (collision.collider.GetComponent<Player>().IsLock)
                {
                    return;
                }
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * down.power);
                collision.collider.GetComponent<Player>().IsLock = true;

                return;
            }
            //左
            if (left.allow && GM.Instance.CollideInDerection(contacts[0], Vector2.left))
            {
                //执行弹动画
                GM.Instance.DoBouncyAnim(transform, Vector2.left, clip);
                if (moveLeft != 0)
                    transform.parent.DOBlendableLocalMoveBy(new Vector3(moveLeft, 0, 0), 0.1f);

                if (collision.collider.GetComponent<Player>().IsLock)
                {
                    return;
                }
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.right * left.power);
                collision.collider.GetComponent<Player>().IsLock = true;

                return;
            }
            //右
            if (right.allow && GM.Instance.CollideInDerection(contacts[0], Vector2.right))
            {
                //执行弹动画
                GM.Instance.DoBouncyAnim(transform, Vector2.right, clip);
                if (moveRight != 0)
                    transform.parent.DOBlendableLocalMoveBy(new Vector3(moveRight, 0, 0), 0.1f);

                if (collision.collider.GetComponent<Player>().IsLock)
                {
                    return;
                }
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.left * right.power);
                collision.collider.GetComponent<Player>().IsLock = true;
            }
        }
    }
    /// <summary>
    /// Unlocking on exit lets the next collision push again.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        //离开之后
        if (collision.collider.tag == STRING_TAG_PLAYER)
            collision.collider.GetComponent<Player>().IsLock = false;
    }
}
