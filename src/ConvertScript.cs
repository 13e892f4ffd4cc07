/*
 * Switches the game between a 2D and a 3D view through the shared flag Pub.g_3d. When a living
 * player or an enemy hits this block from above or below, OnCollisionEnter2D calls Convert.
 * Convert flips the flag based on the camera's current projection and starts a camera shake, and
 * the collision handler then plays a bounce and pushes the collider back. Every frame, Update
 * applies the flag to the camera projection, to this block's material and to which of the first
 * two children of convertObjects is shown.
 */
using UnityEngine;

public class ConvertScript : MonoBehaviour
{
    public Camera cam;
    /// <summary>
    /// One-slot buffer reused by every collision, so only the first contact point decides the
    /// direction of the hit.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];
    public float power;

    public Material m2;
    public Material m3;

    public GameObject convertObjects;
    public GameObject shakeObject;

    AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        if (!cam)
        {
            cam = Camera.main;
        }

        clip = (AudioClip)Resources.Load("Audio/convert");
    }

    // Update is called once per frame
    void Update()
    {
        if (Pub.g_3d)
        {
            cam.orthographic = false;
            transform.GetChild(0).GetComponent<Renderer>().material = m3;

            convertObjects.transform.GetChild(0).gameObject.SetActive(false);
            convertObjects.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            cam.orthographic = true;
            transform.GetChild(0).GetComponent<Renderer>().material = m2;

            convertObjects.transform.GetChild(0).gameObject.SetActive(true);
            convertObjects.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void Convert()
    {
        // The flag is set from the camera's projection, which Update last set from the flag, so
        // each call flips it; the visible change waits for the next Update.
        if (cam.orthographic)
        {
            Pub.g_3d = true;
        }
        else
        {
            Pub.g_3d = false;
        }

        Debug.Log("震动");
        if (shakeObject)
        {
            shakeObject.GetComponent<ShakeCamera>().enabled = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Leaving early when there are no contacts keeps contacts[0] meaningful below.
        if (collision.contacts.Length == 0)
        {
            return;
        }

        System.Array.Clear(contacts, 0, contacts.Length);
        collision.GetContacts(contacts);

        if ((collision.collider.tag == Pub.STRING_TAG_PLAYER && !collision.collider.GetComponent<Player>().IsDead)
            || collision.collider.tag == Pub.STRING_TAG_ENEMY)
        {
            // A hit from above bounces the block up and pushes the collider down by power; the
            // return keeps the check from below from also running.
            if (GM.Instance.CollideInDerection(contacts[0], Vector2.up))
            {
                Convert();
                GM.Instance.DoBouncyAnim(transform, Vector2.up, clip, 0.31f);

                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.down * power);
                return;
            }
        }

        if ((collision.collider.tag == Pub.STRING_TAG_PLAYER && !collision.collider.GetComponent<Player>().IsDead) || 
            collision.collider.tag == Pub.STRING_TAG_ENEMY)
        {
            // A hit from below mirrors the case above and pushes the collider up.
            if (GM.Instance.CollideInDerection(contacts[0], Vector2.down))
            {
                Convert();
                GM.Instance.DoBouncyAnim(transform, Vector2.down, clip, 0.31f);
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * power);
            }
        }
    }
}
