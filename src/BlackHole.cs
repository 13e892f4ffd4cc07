/*
 * While a Player-tagged collider stays in this trigger, nudges it horizontally toward the
 * trigger's x at 1 unit per second.
 */
using UnityEngine;

public class BlackHole : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == Pub.STRING_TAG_PLAYER)
        {
            // Within 0.1 on either side nothing moves; for example, a gap of 0.05 leaves the
            // player where it is.
            if(this.gameObject.transform.position.x - collision.transform.position.x > 0.1f)
            {
                collision.transform.Translate(Vector3.right * 1f * Time.deltaTime);
            } else if (collision.transform.position.x - this.gameObject.transform.position.x > 0.1f)
            {
                collision.transform.Translate(Vector3.left * 1f * Time.deltaTime);
            }

          
        }
    }
}
