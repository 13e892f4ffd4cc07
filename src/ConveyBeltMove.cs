/*
 * Carries the player along the belt's axis during each frame that it stays inside this trigger, at
 * speed units per second.
 */
using UnityEngine;

public enum Forward
{
    Horizontal,
    Vertical,
}

public class ConveyBeltMove : MonoBehaviour
{
    public Forward direction;
    public float speed = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == Pub.STRING_TAG_PLAYER)
        {
            if (direction == Forward.Horizontal)
            {
                // Translate moves along the player's own local axes, and a negative speed moves it
                // left or down instead.
                other.transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
            else if (direction == Forward.Vertical)
            {
                other.transform.Translate(Vector3.up * speed * Time.deltaTime);
            }
        }
    }
}
