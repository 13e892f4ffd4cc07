/*
 * Deactivates the assigned player when it enters this trigger, and retags this object Enemy 0.5 s
 * after Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ColliderEnemyScript : MonoBehaviour
{
    public GameObject player;

    Collider2D collider;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Active",0.5f);

        collider = this.GetComponent<Collider2D>();
    }

    void Active()
    {
        this.gameObject.tag = Pub.STRING_TAG_ENEMY;
    }

    // Update is called once per frame
    void Update()
    {
        // While the player is at x below 12.5 and y above 5 the collider is off, so no trigger
        // fires; anywhere else it is turned back on each frame.
        if(player.transform.position.x < 12.5 && player.transform.position.y > 5f)
        {
            this.collider.enabled = false;
        }
        else
        {
            this.collider.enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == player)
        {
            player.SetActive(false);
        }
    }
}
