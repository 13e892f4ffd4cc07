/*
 * Knocks whatever enters this trigger along direction over time seconds while spinning it. The
 * player is knocked only once; when allowPunchOther is set, objects tagged as other-fly or
 * carrying an Item are knocked too. The horizontal part of direction is mirrored while this
 * object's Rigidbody2D moves left. For the player, its body and both colliders are removed or
 * disabled, and the CameraScript on "Camera" is destroyed.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 控制两个方向的动画
/// </summary>
public class PunchFlyDirection : MonoBehaviour
{
    public Vector3 direction;
    public float time = 1f;
    private bool playerPunched = false;
    public AudioClip clip;
    public bool playAudio=true;
    public bool allowPunchOther = false;

    private void Start()
    {
        // The default clip is loaded only when none was assigned.
        if (clip == null)
        {
            clip=Resources.Load("Audio/punchFly") as AudioClip;
        }
    }

    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // playerPunched makes the player launch happen once; later player contacts are ignored.
        if (!playerPunched && collision.transform.tag == Pub.STRING_TAG_PLAYER)
        {
            Vector3 offset = direction;
            Debug.Log("速度"+ GetComponent<Rigidbody2D>().velocity);
            // Example: direction (5, 3, 0) with velocity.x = -2 gives offset (-5, 3, 0).
            if (GetComponent<Rigidbody2D>().velocity.x < 0 && GetComponent<Rigidbody2D>().velocity.x < 0)
            {
                offset.x=direction.x*-1;
            }
            collision.transform.rotation=Quaternion.Euler(0, 0, 0);
            // With the body gone, only the tween moves the player.
            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            collision.GetComponent<PolygonCollider2D>().enabled=false;
            collision.GetComponent<BoxCollider2D>().enabled=false;
            collision.transform.DOBlendableLocalMoveBy(offset, time);
            Sequence rotateLoop = DOTween.Sequence();
            rotateLoop.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f) );
            // As a Yoyo over 100 loops, the z rotation swings between 0 and 180 every 0.1 s, for
            // about 10 s.
            rotateLoop.SetLoops(100, LoopType.Yoyo);
            playerPunched = true;
            Destroy(GameObject.Find("Camera").GetComponent<CameraScript>());
            if (playAudio)
            {
                GM.Instance.PlayAudio(clip, collision.gameObject, 1);
            }
        }

        // This check runs separately from the player branch and has no once-only guard, so each
        // qualifying entry is knocked.
        if (allowPunchOther)
        {
            if (collision.transform.tag == Pub.STRING_TAG_OTHER_FLY || collision.GetComponent<Item>())
            {
                Vector3 offset = direction;
                if (GetComponent<Rigidbody2D>().velocity.x < 0 && GetComponent<Rigidbody2D>().velocity.x < 0)
                {
                    offset.x=direction.x*-1;
                }
                collision.transform.rotation=Quaternion.Euler(0, 0, 0);
                // Non-player targets may lack a Rigidbody2D, so it is removed only if present, and
                // their colliders stay enabled.
                if (collision.gameObject.GetComponent<Rigidbody2D>())
                {
                    Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
                }

                collision.transform.DOBlendableLocalMoveBy(offset, time);
                Sequence rotateLoop = DOTween.Sequence();
                rotateLoop.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f) );
                rotateLoop.SetLoops(100, LoopType.Yoyo);
                if (playAudio)
                {
                    GM.Instance.PlayAudio(clip, collision.gameObject, 1);
                }
            }
        }
    }

    private void TimeReset()
    {
        Time.timeScale = 1;
    }
}
