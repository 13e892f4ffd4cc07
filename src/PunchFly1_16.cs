/*
 * Launches the player once along a set direction, spinning, when they enter this trigger.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class PunchFly1_16 : MonoBehaviour
{

    public Vector3 direction;
    private bool playerPunched;
    public float time = 1f;

    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        // Falls back to the punchFly clip when no clip was set in the Inspector.
        if(clip == null)
        {
            clip = (AudioClip)Resources.Load("Audio/punchFly");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision) {

        if (!playerPunched && collision.transform.tag == Pub.STRING_TAG_PLAYER) {
            //添加 y的位置判断
            if (this.transform.position.y<5) {
                // Flips the stored field itself. Example: (10, 5, 0) at y=3 becomes (-10, 5, 0).
                // The punch runs only once, so the flip happens at most once.
                direction.x = -direction.x;
            }
            collision.transform.rotation = Quaternion.Euler(0, 0, 0);
            // With the Rigidbody2D gone and both colliders off, the tween alone moves the player;
            // the player is expected to have both a PolygonCollider2D and a BoxCollider2D.
            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            collision.GetComponent<PolygonCollider2D>().enabled = false;
            collision.GetComponent<BoxCollider2D>().enabled = false;
            collision.transform.DOBlendableLocalMoveBy(direction, this.time);

            Sequence spin = DOTween.Sequence();
            spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f));
            spin.SetLoops(100, LoopType.Yoyo);

            this.playerPunched = true;

            GM.Instance.PlayAudio(clip, collision.gameObject, 1f);

        }
    }
}
