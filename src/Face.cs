/*
 * Reacts once to the death of player, whether it carries a Player or an EnemyPlayer component. If
 * KillBy is this object, killBubble is spoken and killFace is shown; otherwise bubble is spoken.
 * When killFace is null, face is shown in either case. Then reacted stops further checks.
 */
using UnityEngine;
public class Face : MonoBehaviour
{
    
    public GameObject player;
    public GameObject face;
    public GameObject killFace;

    [Space]
    public BubbleInfo bubble;
	[Space]
	public BubbleInfo killBubble;

	private bool reacted;

	void Start()
	{
		if (player == null)
			player = GameObject.Find("Player");
		if (face != null)
		{
			// The face stays hidden until a death turns it on.
			face.SetActive(false);
		}
	}

    // Update is called once per frame
    void Update()
    {
		if (reacted)
			return;

		if ((player.GetComponent<Player>() && player.GetComponent<Player>().IsDead) ||
			(player.GetComponent<EnemyPlayer>() && player.GetComponent<EnemyPlayer>().IsDead))
        {
			if ((player.GetComponent<Player>() && player.GetComponent<Player>().KillBy == this.gameObject) ||
				(player.GetComponent<EnemyPlayer>() && player.GetComponent<EnemyPlayer>().KillBy == this.gameObject))
			{

				if (killBubble.speak)
				{
					GM.Instance.Speak(this.gameObject, killBubble.key, killBubble.width, killBubble.height, killBubble.flip, killBubble.lastTime, killBubble.offsetX, killBubble.offsetY);
				}

                if (killFace != null)
                {
                    // Walks only the direct children, leaving killFace active and deactivating
                    // every other child, so killFace must be a direct child to be shown.
                    foreach (Transform t in transform)
                    {
                        if (t.gameObject == killFace)
                        {
                            t.gameObject.SetActive(true);
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                if (bubble.speak)
                {
                    GM.Instance.Speak(this.gameObject, bubble.key, bubble.width, bubble.height, bubble.flip, bubble.lastTime, bubble.offsetX, bubble.offsetY);
                }
            }


			// If killFace is assigned but another object did the killing, neither face is changed.
			if (killFace == null)
			{
                if(face != null)
                {
                    foreach (Transform t in transform)
                    {
                        if (t.gameObject == face)
                        {
                            t.gameObject.SetActive(true);
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
				
			}

            // Set after any death, so a later death does not trigger another reaction.
            reacted = true;
		}
    }
}
