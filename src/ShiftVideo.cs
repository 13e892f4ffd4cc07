/*
 * Flips the shared gravity through GM.Instance.ShiftGravity when a living player or any enemy
 * strikes this block from above or below. Each frame it gives the first child's Renderer material
 * md while Pub.g_gravityDown is set and mu otherwise. Shift also starts camera shake, briefly
 * moves the object named by specGameObjectString onto the Default layer, and turns the text half a
 * turn. On an up or down match, the collision handler shifts, bounces this block with the clip
 * loaded in Start and pushes the collider the opposite way with force power.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ShiftVideo : MonoBehaviour
{
    public float power = 300;
    /// <summary>
    /// One-slot buffer, cleared before each fill, so only the first contact of a collision is read.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];

    public Material mu;
    public Material md;
    public Sprite su;
    public Sprite sd;

    public GameObject shakeObject;
    public string specGameObjectString;
    private int originalLayer;

    public GameObject text;

    private AudioClip clip;

    void Start()
    {
        if (transform.GetChild(0).GetComponent<SpriteRenderer>())
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = su;

        clip = (AudioClip)Resources.Load("Audio/convert");
    }

    void Update()
    {
        if (Pub.g_gravityDown)
        {
            if (transform.GetChild(0).GetComponent<Renderer>())
                transform.GetChild(0).GetComponent<Renderer>().material = md;
        }
        else
        {
            if (transform.GetChild(0).GetComponent<Renderer>())
                transform.GetChild(0).GetComponent<Renderer>().material = mu;
            if (transform.GetChild(0).GetComponent<SpriteRenderer>())
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = su;
            }
        }
    }

    void Shift()
    {
        if (shakeObject)
            shakeObject.GetComponent<ShakeCamera>().enabled = true;

        GM.Instance.ShiftGravity();

        // The named object's layer is set to Default for 0.05 s after a flip, then restored.
        if (specGameObjectString != "")
        {
            // While an earlier flip still holds it on Default, that flip's reset brings it back,
            // so Default is never recorded as the layer to restore.
            if (GameObject.Find(specGameObjectString) &&
                GameObject.Find(specGameObjectString).layer != LayerMask.NameToLayer("Default"))
            {
                // Only one layer is kept, in a field, so ResetLayer restores whatever the latest
                // flip that changed it recorded.
                originalLayer = GameObject.Find(specGameObjectString).layer;
                GameObject.Find(specGameObjectString).layer = LayerMask.NameToLayer("Default");
                Invoke("ResetLayer", 0.05f);
            }
        }

        // Runs after ShiftGravity, so it reads the new value: gravity now down turns the text by
        // -180 degrees, otherwise by +180, and two flips leave it at its starting angle.
        if (Pub.g_gravityDown)
        {
            text.transform.DOBlendableRotateBy(new Vector3(0, 0, -180), 0.3f, RotateMode.Fast).SetEase(Ease.InOutQuad);
        }
        else
        {
            text.transform.DOBlendableRotateBy(new Vector3(0, 0, 180), 0.3f, RotateMode.Fast).SetEase(Ease.InOutQuad);
        }
    }

    void ResetLayer()
    {
        GameObject.Find(specGameObjectString).layer = originalLayer;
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

            if (GM.Instance.CollideInDerection(contacts[0], Vector2.up))
            {
                // The return after an up match keeps the down test from shifting gravity a second
                // time for the same hit.
                Shift();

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
                Shift();

                GM.Instance.DoBouncyAnim(this.transform, Vector2.down, clip, 1.0f);

                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * power);
            }
        }
    }
}
