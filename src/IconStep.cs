/*
 * Acts as a stomp switch: when the player lands on it from above, it bounces, pushes the player up
 * and, depending on isPlayers, kills the player or deals 500 damage to the boss.
 */
using UnityEngine;

public class IconStep : MonoBehaviour
{
    /// <summary>
    /// Holds a single contact, so only the first contact point is checked.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];

    public bool isPlayers = false;
    public GameObject Player;
    public GameObject Boss;
    private AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        clip = Resources.Load<AudioClip>("Audio/bounce");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.GetComponent<Player>() && collision.collider.GetComponent<Player>().IsDead)
        {
            return;
        }
        // Without a contact, contacts[0] would stay the cleared default value.
        if (collision.contacts.Length == 0)
        {
            return;
        }
        System.Array.Clear(contacts, 0, contacts.Length);
        collision.GetContacts(contacts);



        // Only a player hit that GM.Instance.CollideInDerection accepts for Vector2.down counts as
        // a stomp.
        if (collision.collider.tag == Pub.STRING_TAG_PLAYER && GM.Instance.CollideInDerection(contacts[0], Vector2.down))
        {
            GM.Instance.DoBouncyAnim(transform, Vector2.down, clip, 1f);
            collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 400f);

            if (isPlayers)
            {
                Player.GetComponent<CharactorHp>().HpValue = 0;
                Player.GetComponent<Player>().Dead();
            }
            else
            {
                Boss.GetComponent<OppsiteBoss>().Hurt(500);
            }
        }
    }
}
