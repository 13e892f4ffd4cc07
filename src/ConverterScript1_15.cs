/*
 * Switches the level between a 2D and a 3D look through the shared Pub.g_3d flag. A hit from above
 * or below by a living player or an enemy calls Convert. Convert sets the flag from the current
 * camera projection. Update then applies the flag every frame: it sets the camera projection,
 * swaps the material on this object's first child, and picks which child of each listed object is
 * shown. Each hit also plays a bounce and pushes the colliding body with power.
 */
using UnityEngine;

/// <summary>
/// 控制变换器1_15
/// </summary>
public class ConverterScript1_15 : MonoBehaviour
{
    public float power;
    public Material m2;
    public Material m3;
    public GameObject[] convertObjects;
    public GameObject shakeObject;
    /// <summary>
    /// One-slot buffer: only the first contact is read to judge the hit direction.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];
    AudioClip clip;

    void Start()
    {
        clip = Resources.Load("Audio/convert") as AudioClip;
    }

    void Update()
    {
        // This is re-applied every frame from the shared flag, so any other code that sets
        // Pub.g_3d also changes the look here.
        if (Pub.g_3d)
        {
            Camera.main.orthographic=false;
            transform.GetChild(0).GetComponent<Renderer>().material=m3;
            // Each listed object holds its 2D version as child 0 and its 3D version as child 1.
            foreach (var convertObject in convertObjects)
            {
                if (convertObject)
                {
                    //2d
                    convertObject.transform.GetChild(0).gameObject.SetActive(false);
                    //3d
                    convertObject.transform.GetChild(1).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            Camera.main.orthographic=true;
            transform.GetChild(0).GetComponent<Renderer>().material=m2;
            foreach (var convertObject in convertObjects)
            {
                if (convertObject)
                {
                    //2d
                    convertObject.transform.GetChild(0).gameObject.SetActive(true);
                    //3d
                    convertObject.transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }

    public void Convert()
    {
        // The new value comes from the camera, not from the flag. An orthographic (2D) camera
        // means switch to 3D, and the visual change lands on the next Update.
        if (Camera.main.orthographic)
        {
            Pub.g_3d=true;
        }
        else
        {
            Pub.g_3d=false;
        }
        Debug.Log("震动");
        if (shakeObject)
        {
            shakeObject.GetComponent<ShakeCamera>().enabled=true;
        }
    }

    //=============================事件===============
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Contact-free collisions would leave contacts[0] unset, so they are skipped.
        if (collision.contacts.Length == 0)
        {
            return;
        }
        System.Array.Clear(contacts, 0, contacts.Length);
        collision.GetContacts(contacts);

        // && binds tighter than ||, so this reads (player that is not dead) or (any enemy). A dead
        // player matches neither check.
        if (collision.collider.tag == Pub.STRING_TAG_PLAYER && !collision.collider.GetComponent<Player>().IsDead || collision.collider.tag == Pub.STRING_TAG_ENEMY)
        {
            // When GM reports the contact in the up direction, the force is applied downward. The
            // return keeps the second check from converting a second time in the same collision.
            if (GM.Instance.CollideInDerection(contacts[0], Vector2.up))
            {
                //跳跃动画，切换2d/3d
                Convert();
                GM.Instance.DoBouncyAnim(transform, Vector2.up, clip);
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.down * power);
                return;
            }
        }
        if (collision.collider.tag == Pub.STRING_TAG_PLAYER && !collision.collider.GetComponent<Player>().IsDead || collision.collider.tag == Pub.STRING_TAG_ENEMY)
        {
            // This mirrors the branch above for the down direction, with an upward force.
            if (GM.Instance.CollideInDerection(contacts[0], Vector2.down))
            {
                Convert();
                GM.Instance.DoBouncyAnim(transform, Vector2.down, clip);
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * power);
            }
        }
    }
}
