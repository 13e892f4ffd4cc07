/*
 * Knocks objects away when they touch this one, by trigger or by collision. Each hit object loses
 * its physics body, is tweened by direction over time seconds while spinning, and may play clip.
 * The player is handled once per component: it is detached, its colliders are disabled, the four
 * camera components on the Camera object are destroyed, and time can be slowed until TimeReset
 * restores it. Other objects are punched only when allowPunchOther is set and their tag is not
 * excluded, and objects hit by trigger are destroyed when the flight ends.
 */
using DG.Tweening;
using UnityEngine;

public class PunchFly : MonoBehaviour
{

    /// <summary>
    /// Offset in local units that each punched object is tweened by over time seconds; with
    /// useDirection its x sign is overwritten on every hit, and the new sign stays for later hits.
    /// </summary>
    public Vector3 direction;
    /// <summary>
    /// Set after the first player punch, so the player branch runs at most once per component;
    /// objects punched under allowPunchOther are not gated by it.
    /// </summary>
    bool playerPunched = false;
    public float time = 1f;
    public bool slow = false;
    public bool playAudio = true;
    public AudioClip clip;
    public bool allowPunchOther = false;
    /// <summary>
    /// When set, the push points away from this object along x: for direction (3, 2, 0), a target
    /// at x = -1 and this object at x = 0, direction.x becomes -3; equal x also counts as left.
    /// </summary>
    public bool useDirection = false;
    // Start is called before the first frame update
    void Start()
    {
        if(clip == null)
        {
            // The default punch clip is loaded only when the inspector left clip empty.
            clip = Resources.Load("Audio/punchFly") as AudioClip;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Unity still delivers trigger and collision messages to a disabled MonoBehaviour, so this
        // check is what switches punching off.
        if (!enabled)
        {
            return;
        }
        if (playerPunched == false && collision.transform.tag == Pub.STRING_TAG_PLAYER)
        {
            if (useDirection)
            {
                if (collision.transform.position.x <= transform.position.x)
                {
                    direction.x = -Mathf.Abs(direction.x);
                }
                else
                {
                    direction.x = Mathf.Abs(direction.x);
                }
            }
            // Detaching the player makes the local move below act in world space, and no parent
            // carries the player along.
            collision.transform.parent = null;
            collision.transform.rotation = Quaternion.Euler(0, 0, 0);
            // Removing the Rigidbody2D leaves the motion to the tween alone; the player must carry
            // both a PolygonCollider2D and a BoxCollider2D, since both are disabled without a null
            // check.
            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            collision.GetComponent<PolygonCollider2D>().enabled = false;
            collision.GetComponent<BoxCollider2D>().enabled = false;
            collision.transform.DOBlendableLocalMoveBy(direction, time);
            // Because the loops are incremental, each 0.1 s loop adds another 180 degrees from the
            // zero rotation set above, so 100 loops give 10 s and 50 full turns.
            Sequence spin = DOTween.Sequence();
            spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f));
            spin.SetLoops(100, LoopType.Incremental);
            if (slow)
            {
                // Invoke runs on scaled time, so at timeScale 0.02 the 0.039 s delay lasts about
                // 1.95 real seconds, and the tweens slow down with it.
                Time.timeScale = 0.02f;
                Invoke("TimeReset", 0.039f);
            }
            Destroy(GameObject.Find("Camera").GetComponent<CameraScript>());
            Destroy(GameObject.Find("Camera").GetComponent<CameraFollow1_1>());
            Destroy(GameObject.Find("Camera").GetComponent<CameraFollow1_2>());
            Destroy(GameObject.Find("Camera").GetComponent<CameraFollow1_12>());
            playerPunched = true;
            if(playAudio)
            {
                GM.Instance.PlayAudio(clip, collision.gameObject);
            }

        }
        // Ground, player and location-trigger tags are excluded here, and no one-shot flag
        // applies, so every qualifying object that enters is punched.
        if (allowPunchOther && collision.transform.tag != Pub.STRING_TAG_GROUND && 
            collision.transform.tag != Pub.STRING_TAG_PLAYER && 
            collision.transform.tag != Pub.STRING_TAG_LOC_TRIGGER)
        {
            if (useDirection)
            {
                if (collision.transform.position.x <= transform.position.x)
                {
                    direction.x = -Mathf.Abs(direction.x);
                }
                else
                {
                    direction.x = Mathf.Abs(direction.x);
                }
            }
            collision.transform.rotation = Quaternion.Euler(0, 0, 0);
            // Physics parts are destroyed only if present, unlike the player path, which assumes
            // them.
            if (collision.gameObject.GetComponent<Rigidbody2D>())
            {
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            }
            if (collision.gameObject.GetComponent<BoxCollider2D>())
            {
                Destroy(collision.gameObject.GetComponent<BoxCollider2D>());
            }
            collision.transform.DOBlendableLocalMoveBy(direction, time);
            Sequence spin = DOTween.Sequence();
            spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f));
            spin.SetLoops(100, LoopType.Incremental);
            // The object is destroyed once its flight of time seconds ends.
            Destroy(collision.gameObject,time);
            if (playAudio)
            {
                GM.Instance.PlayAudio(clip, collision.gameObject);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!enabled)
        {
            return;
        }
        if (playerPunched == false && collision.transform.tag == Pub.STRING_TAG_PLAYER)
        {
            if (useDirection)
            {
                if (collision.transform.position.x <= transform.position.x)
                {
                    direction.x = -Mathf.Abs(direction.x);
                }
                else
                {
                    direction.x = Mathf.Abs(direction.x);
                }
            }
            collision.transform.parent = null;
            collision.transform.rotation = Quaternion.Euler(0, 0, 0);
            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collision.transform.DOBlendableLocalMoveBy(direction, time);
            Sequence spin = DOTween.Sequence();
            spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f));
            spin.SetLoops(100, LoopType.Incremental);
            if (slow)
            {
                Time.timeScale = 0.02f;
                Invoke("TimeReset", 0.039f);
            }
            Destroy(GameObject.Find("Camera").GetComponent<CameraScript>());
            Destroy(GameObject.Find("Camera").GetComponent<CameraFollow1_1>());
            Destroy(GameObject.Find("Camera").GetComponent<CameraFollow1_2>());
            Destroy(GameObject.Find("Camera").GetComponent<CameraFollow1_12>());
            playerPunched = true;
            if (playAudio)
            {
                GM.Instance.PlayAudio(clip, collision.gameObject);
            }
        }
        // Unlike the trigger path, the object is not destroyed afterwards.
        if (allowPunchOther && collision.transform.tag != Pub.STRING_TAG_GROUND &&
            collision.transform.tag != Pub.STRING_TAG_PLAYER)
        {
            if(useDirection)
            {
                if (collision.transform.position.x <= transform.position.x)
                {
                    direction.x = -Mathf.Abs(direction.x);
                }
                else
                {
                    direction.x = Mathf.Abs(direction.x);
                }
            }
            collision.transform.rotation = Quaternion.Euler(0, 0, 0);
            if (collision.gameObject.GetComponent<Rigidbody2D>())
            {
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            }
            collision.transform.DOBlendableLocalMoveBy(direction, time);
            Sequence spin = DOTween.Sequence();
            spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f));
            spin.SetLoops(100, LoopType.Incremental);
            if (playAudio)
            {
                GM.Instance.PlayAudio(clip, collision.gameObject);
            }
        }

    }
    /// <summary>
    /// Called by name through Invoke after a slow-motion punch; it sets timeScale back to 1, not to
    /// the value it had before.
    /// </summary>
    void TimeReset()
    {
        Time.timeScale = 1;
    }

}
