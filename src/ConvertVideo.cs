/*
 * Toggles the shared Pub.g_3d flag when a living player or any enemy strikes this block from above
 * or below, and each frame mirrors that flag into the camera projection, the first child's
 * material and which of convertObjects' first two children is active. Convert picks the new flag
 * from the projection Update last set, slides two texts and starts camera shake. The collision
 * handler runs Convert, bounces this block and pushes the collider away.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConvertVideo : MonoBehaviour
{
    /// <summary>
    /// One-slot buffer reused for every collision and cleared before each fill, so only the first
    /// contact is examined.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];
    public Camera cam;
    public float power;
    public Material m2;
    public Material m3;

    public GameObject convertObjects;

    public GameObject shakeObject;

    private AudioClip clip;

    public GameObject text2d;

    public GameObject text3d;

    void Start()
    {
        if (!cam)
            cam = Camera.main;

        clip = (AudioClip)Resources.Load("Audio/convert");
    }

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
        // Because Update sets orthographic from Pub.g_3d, this tests the flag as of the last
        // frame: orthographic means 2D, so the block switches to 3D.
        if (cam.orthographic)
        {
            Pub.g_3d = true;

            //text
            text3d.transform.DOBlendableLocalMoveBy(new Vector3(-1272, 0, 0), 0.3f).SetEase(Ease.OutQuad);
            // The two texts slide 1272 units in opposite directions, and the other branch moves
            // each by the opposite amount, so two converts return both to where they started.
            text2d.transform.DOBlendableLocalMoveBy(new Vector3(1272, 0, 0), 0.3f).SetEase(Ease.OutQuad);
        }
        else
        {
            Pub.g_3d = false;

            //text
            text3d.transform.DOBlendableLocalMoveBy(new Vector3(1272, 0, 0), 0.3f).SetEase(Ease.OutQuad);
            text2d.transform.DOBlendableLocalMoveBy(new Vector3(-1272, 0, 0), 0.3f).SetEase(Ease.OutQuad);
        }

        Debug.Log("震动");
        if (shakeObject)
            shakeObject.GetComponent<ShakeCamera>().enabled = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.contacts.Length == 0)
            return;

        Array.Clear(contacts, 0, contacts.Length);
        collision.GetContacts(contacts);

        if ((collision.collider.tag == Pub.STRING_TAG_PLAYER && !collision.collider.GetComponent<Player>().IsDead) ||
            (collision.collider.tag == Pub.STRING_TAG_ENEMY))
        {

            // Up is tested first and a match returns, so one hit never converts twice, which would
            // toggle the flag straight back.
            if (GM.Instance.CollideInDerection(contacts[0], Vector2.up))
            {
                Convert();

                GM.Instance.DoBouncyAnim(this.transform, Vector2.up, clip, 1.0f);

                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.down * power);
                return;
            }
        }
        if ((collision.collider.tag == Pub.STRING_TAG_PLAYER && !collision.collider.GetComponent<Player>().IsDead) ||
            (collision.collider.tag == Pub.STRING_TAG_ENEMY))
        {

            if (GM.Instance.CollideInDerection(contacts[0], Vector2.down))
            {
                Convert();

                GM.Instance.DoBouncyAnim(this.transform, Vector2.down, clip, 1.0f);

                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * power);
            }
        }
    }
}
