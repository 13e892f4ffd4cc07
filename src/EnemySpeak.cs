using UnityEngine;
/// <summary>
/// Shows a speech bubble once, the first time the player enters rect.
/// </summary>
public class EnemySpeak : MonoBehaviour
{

    public GameObject player;
    public BubbleInfo bubble;

    private bool playerEntered;
    public Rect rect;

    public float delayTime;

    void Start()
    {
        if (!player)
            player = GameObject.Find("Player");

    }

    // Update is called once per frame
    void Update()
    {
        // playerEntered is set on first entry even when bubble.speak is false, so the check never
        // runs again.
        if (playerEntered)
            return;


        if (GM.Instance.CountainPoint(rect, player.transform.position))
        {
            if (bubble.speak)
            {
                if (delayTime == 0)
                {
                    Speak();
                }
                else
                {
                    // A delay of 0 speaks in the same frame; otherwise the bubble comes delayTime
                    // seconds later.
                    Invoke("Speak", delayTime);
                }

            }

            playerEntered = true;
        }
    }

    private void Speak()
    {
        GM.Instance.Speak(this.gameObject, bubble.key, bubble.width, bubble.height, bubble.flip, bubble.lastTime, bubble.offsetX, bubble.offsetY);
    }

    private void OnDestroy()
    {
        // Cancels a pending delayed bubble so it does not fire after this object is gone.
        if (this.IsInvoking("Speak"))
        {
            CancelInvoke("Speak");
        }
    }
}
