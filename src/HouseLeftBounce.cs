/*
 * The first time the player enters this trigger, its 2D velocity is zeroed and a force of 20000 is
 * added to the right; launched blocks any repeat.
 */
using UnityEngine;
/// <summary>
/// 房子左边的弹射机关
/// </summary>
public class HouseLeftBounce : MonoBehaviour
{
    bool launched=false;
    void Start()
    {

    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!launched&&collision.tag == Pub.STRING_TAG_PLAYER)
        {
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(20000, 0));
            launched=true;
        }
    }
}
