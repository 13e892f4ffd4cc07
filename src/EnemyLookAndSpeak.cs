/*
 * Makes an enemy face the player and react once when the player first enters a rectangle. The
 * reaction can show a speech bubble, and it can make face the only active child.
 */
using UnityEngine;

public class EnemyLookAndSpeak : MonoBehaviour
{

    public bool look;
    [Space]
    public Rect rect;
    public GameObject player;
    public BubbleInfo bubble;

    [Space]
    public GameObject face;

    private bool playerSeen = false;
    // Start is called before the first frame update
    void Start()
    {
        // The face stays hidden until the player is seen.
        if (face != null)
        {
            face.SetActive(false);
        }

        if (player == null)
        {
            player = GameObject.Find("Player");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (look)
        {
            if (transform.position.x >= player.transform.position.x)
            {
                // A negative x scale faces left, and Abs keeps the size; when the two x positions
                // are equal, the enemy faces left.
                transform.localScale = new Vector3(-(Mathf.Abs(transform.localScale.x)), transform.localScale.y, transform.localScale.z);
            }
            else
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }
        }

        // Facing keeps updating after playerSeen is set. Only the speaking and face change happen
        // once.
        if (playerSeen)
        {
            return;
        }

        if (GM.Instance.CountainPoint(rect, player.transform.position))
        {
            if (bubble.speak)
            {
                // Every display setting of the bubble comes from the BubbleInfo assigned in the
                // inspector.
                GM.Instance.Speak(gameObject, bubble.key, bubble.width, bubble.height, bubble.flip, bubble.lastTime,bubble.offsetX,bubble.offsetY);
            }

            if (face != null)
            {

                // Each direct child other than face is hidden, so only face remains visible.
                foreach (Transform tran in transform)
                {
                    if (tran.gameObject == face)
                    {
                        tran.gameObject.SetActive(true);
                    }
                    else
                    {
                        tran.gameObject.SetActive(false);
                    }
                }
            }
            // Setting this makes later frames skip the reaction.
            playerSeen = true;
        }
    }
}
