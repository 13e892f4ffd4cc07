/*
 * While the player stands in this trigger, its jump key becomes jumpSwith and the tip is shown.
 * Leaving restores Space and hides the tip.
 */
using UnityEngine;

public class JumpKeyCode : MonoBehaviour {

    public KeyCode jumpSwith;
    public GameObject tip;

	// Use this for initialization
	void Start () {
        tip.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == Pub.STRING_TAG_PLAYER)
        {
            Debug.Log("Enter");
            tip.SetActive(true);
            collision.gameObject.GetComponent<Player>().jump = jumpSwith;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == Pub.STRING_TAG_PLAYER)
        {
            // A dead player leaving the trigger keeps the zone's key, and the tip stays visible.
            if (collision.gameObject.GetComponent<Player>().IsDead)
                return;
            Debug.Log("Exit");
            tip.SetActive(false);
            collision.gameObject.GetComponent<Player>().jump = KeyCode.Space;
        }
    }
}
