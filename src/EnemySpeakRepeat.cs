/*
 * Shows a speech bubble again and again while the player is alive and inside rect. Each such frame
 * calls Speak or schedules it after delayTime. Speak does nothing while inCd is set, and
 * TriggerEnable clears inCd repeatCd seconds later, so at most one bubble appears per cooldown.
 */
using UnityEngine;
public class EnemySpeakRepeat : MonoBehaviour
{

    public GameObject player;
    public BubbleInfo bubble;

    private bool flag;
    public Rect rect;

    public float delayTime;
    public float repeatCd;

    private bool inCd;

    void Start()
    {
        if (!player)
            player = GameObject.Find("Player");

    }

    // Update is called once per frame
    void Update()
    {
        if (player.GetComponent<Player>().IsDead )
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
                    // A new delayed call is queued on every frame inside rect; the inCd check in
                    // Speak drops all but one per cooldown.
                    Invoke("Speak", delayTime);
                }

            }
        }
    }

	private void TriggerEnable()
	{
		inCd = false;
	}

	private void Speak()
    {
        if (inCd)
            return;
        GM.Instance.Speak(this.gameObject, bubble.key, bubble.width, bubble.height, bubble.flip, bubble.lastTime, bubble.offsetX, bubble.offsetY);
        inCd = true;
        Invoke("TriggerEnable", repeatCd);
        
    }

    private void OnDestroy()
    {
        if (this.IsInvoking("Speak"))
        {
            CancelInvoke("Speak");
        }
    }
}
