/*
 * Lets the player enter a pipe by pressing toward it while standing inside a pipe-entry trigger.
 * OnTriggerEnter2D reads the trigger's IntoPipeDirection, sets one of the four can-flags and
 * clears the others, and OnTriggerExit2D clears them all. Each frame Update matches the pressed
 * keys against those flags, swapping the up and down checks when Pub.g_gravityDown is false. On a
 * match it stops the body, makes it kinematic and sends it toward the pipe at unit speed while the
 * pipe sound plays. While the body is kinematic, Update returns early, so no new entry can start.
 */
using UnityEngine;

public class IntoPipe : MonoBehaviour
{
    /// <summary>
    /// At most one of these four is true at a time. Each key checks a different flag under a given
    /// gravity, so at most one key block in Update can fire per frame.
    /// </summary>
    private bool canLeft = false;
    private bool canRight = false;
    private bool canUp = false;
    private bool canDown = false;
    private bool flag = false;

    AudioClip audioPipe;

    void Start()
    {
        // Loaded once at start, from Resources/Audio/pipe.
        audioPipe = (AudioClip)Resources.Load("Audio/pipe");
    }

    // Update is called once per frame
    void Update()
    {
        if (flag)
            return;
        // The kinematic check runs only when a Rigidbody2D is present. A kinematic body means an
        // entry is already under way, so input is ignored.
        if(GetComponent<Rigidbody2D>())
            if (GetComponent<Rigidbody2D>().isKinematic)
                return;

        // With normal gravity the down key uses canDown and moves the body down. With gravity
        // reversed the same key checks canUp and moves the body up.
        if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            if(Pub.g_gravityDown)
            {
                Debug.Log("canDown" + canDown.ToString());
                if (canDown)
                {
                    flag = false;
                    // Velocity is zeroed and the body made kinematic so gravity and collisions
                    // stop acting on it. useFullKinematicContacts lets it still report contacts
                    // with static and kinematic colliders. The final velocity is a unit vector, so
                    // the body then moves at one unit per second.
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    gameObject.GetComponent<Rigidbody2D>().useFullKinematicContacts = true;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.down;
                    gameObject.GetComponent<Player>().Stop(true);

                    AudioManager.Instance.Play(audioPipe, 0.3f);
                }
            }
            else
            {
                if (canUp)
                {
                    flag = false;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    gameObject.GetComponent<Rigidbody2D>().useFullKinematicContacts = true;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up;
                    gameObject.GetComponent<Player>().Stop(true);

                    AudioManager.Instance.Play(audioPipe, 0.3f);
                }
            }
        }
        // Mirror of the down-key block: the up key checks canUp under normal gravity and canDown
        // when gravity is reversed.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            if (Pub.g_gravityDown)
            {
                if (canUp)
                {
                    flag = false;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    gameObject.GetComponent<Rigidbody2D>().useFullKinematicContacts = true;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up;
                    gameObject.GetComponent<Player>().Stop(true);

                    AudioManager.Instance.Play(audioPipe, 0.3f);
                }
            }
            else
            {
                if (canDown)
                {
                    flag = false;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    gameObject.GetComponent<Rigidbody2D>().useFullKinematicContacts = true;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.down;
                    gameObject.GetComponent<Player>().Stop(true);

                    AudioManager.Instance.Play(audioPipe, 0.3f);
                }
            }
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            if (canLeft)
            {
                // Only the left entry touches the sprite, and only under normal gravity, clearing
                // flipX on the Sprite child. The right entry leaves flipX as it is.
                if (Pub.g_gravityDown)
                {
                    transform.Find("Sprite").gameObject.GetComponent<SpriteRenderer>().flipX = false;
                }

                flag = false;
                gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                gameObject.GetComponent<Rigidbody2D>().useFullKinematicContacts = true;
                gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.left;
                gameObject.GetComponent<Player>().Stop(true);

                AudioManager.Instance.Play(audioPipe, 0.3f);
            }
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            if (canRight)
            {
                flag = false;
                gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                gameObject.GetComponent<Rigidbody2D>().useFullKinematicContacts = true;
                gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.right;
                gameObject.GetComponent<Player>().Stop(true);

                AudioManager.Instance.Play(audioPipe, 0.3f);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A trigger without an IntoPipeDirection leaves the flags as they were. So does a
        // direction other than the four handled below.
        if(collision.tag == Pub.STRING_TAG_LOC_TRIGGER)
        {
            IntoPipeDirection into_pipe_direction = collision.gameObject.GetComponent<IntoPipeDirection>();

            if (into_pipe_direction == null)
                return;

            if (into_pipe_direction)
            {
                if (into_pipe_direction.direction == Direction.Left)
                {
                    canLeft = true;
                    canRight = false;
                    canUp = false;
                    canDown = false;
                }
                else if (into_pipe_direction.direction == Direction.Right)
                {
                    canLeft = false;
                    canRight = true;
                    canUp = false;
                    canDown = false;
                }
                else if (into_pipe_direction.direction == Direction.Up)
                {
                    canLeft = false;
                    canRight = false;
                    canUp = true;
                    canDown = false;
                }
                else if (into_pipe_direction.direction == Direction.Down)
                {
                    canLeft = false;
                    canRight = false;
                    canUp = false;
                    canDown = true;
                }
            }
        }
    }

    /// <summary>
    /// Leaving any trigger with this tag clears every flag, so a key press outside a pipe zone does
    /// nothing.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == Pub.STRING_TAG_LOC_TRIGGER)
        {
            canLeft = false;
            canRight = false;
            canUp = false;
            canDown = false;
        }
    }


}
