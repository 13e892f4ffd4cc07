/*
 * Knocks away anything it touches except ground, location triggers and LeftBoss, flinging it
 * sideways away from this object while spinning. Its trigger collider starts disabled and is
 * turned on by an Invoke 0.01 s later.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class PlayerPower : MonoBehaviour
{

    private AudioClip clip;
    private BoxCollider2D collide;


    private GameObject effect;

    // Start is called before the first frame update
    void Start()
    {
        clip = (AudioClip)Resources.Load("Audio/crash_others");
        effect = null;
        collide = this.GetComponent<BoxCollider2D>();
        collide.enabled = false;
        // Invoke finds Collider by name, so renaming that method leaves the trigger off.
        Invoke("Collider", 0.01f);
    }

    private void Collider() {
        collide.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.transform.position.y < -4) {
            // Destroys only this component, not the GameObject, so knock-backs stop once it falls
            // below y=-4.
            Destroy(this);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.transform.tag != Pub.STRING_TAG_GROUND && collision.transform.tag != Pub.STRING_TAG_LOC_TRIGGER && !collision.gameObject.GetComponent<LeftBoss>())
        {
                 
        
            if (collision.gameObject.GetComponent<Rigidbody2D>())
            {
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            }

            if (collision.gameObject.GetComponent<MoveObject>())
            {
                collision.gameObject.GetComponent<MoveObject>().ActionStop();
            }
            Destroy(collision.gameObject.GetComponent<BoxCollider2D>());

            int flyX = 100;
            // Example: a hit object at x=3 with this object at x=5 flies 100 units left, while one
            // at x=6 flies right; equal x counts as left.
            if (collision.transform.position.x <= this.transform.position.x) {
                flyX = -100;
            } else {
                flyX = 100;
            }

            if (collision.gameObject.GetComponent<SpriteRenderer>())
            {
                collision.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }

            //增加角度翻滚
            collision.transform.DOBlendableLocalMoveBy(new Vector3(flyX, 9, 0), 9f);
            Sequence spin = DOTween.Sequence();
            spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180f), 0.1f));
            // The spin runs 100 loops of 0.1 s, about 10 s, alongside the 9 s move.
            spin.SetLoops(100, LoopType.Yoyo);
            GM.Instance.PlayAudio(clip, collision.gameObject, 0.3f);
            GM.Instance.PlayObjectEffectWithCheck(effect, collision.gameObject, 1f);
        }
    }
}
