/*
 * When an object tagged as the player enters, calls Jump on its EnemyPlayer component.
 */
using UnityEngine;

public class LocEnemyPlayerJump : MonoBehaviour {
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == Pub.STRING_TAG_PLAYER)
        {
            collision.gameObject.GetComponent<EnemyPlayer>().Jump();
        }
    }
}
