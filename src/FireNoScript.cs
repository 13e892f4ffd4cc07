using UnityEngine;

public class FireNoScript : MonoBehaviour {
	Bounds bounds;
	GameObject player;

	// Start is called before the first frame update
	void Start () {
		player = GameObject.Find("Player");
		// The bounds are read once and the collider is then disabled, so later moves of the parent
		// do not change the zone.
		bounds = transform.parent.GetComponent<BoxCollider2D>().bounds;
		transform.parent.GetComponent<BoxCollider2D>().enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if (GM.Instance.CountainPoint(bounds, transform.position))
		{
			// Attack is toggled only past x 241; before that it is left as it is.
			if(player.transform.position.x > 241)
			{
				player.GetComponent<PlayerAutoAttack>().allowAttack = false;
			}

		}else
		{
			if(player.transform.position.x > 241)
			{
				player.GetComponent<PlayerAutoAttack>().allowAttack = true;
			}
		}
	}
}
