using UnityEngine;

public class TakeScript : MonoBehaviour {

	// Start is called before the first frame update
	GameObject player;
	bool taking = false;
	void Start () {
		player = GameObject.Find("Player");
	}

	// Update is called once per frame
	void Update () {
		if (taking) {
			if (player.GetComponent<Rigidbody2D> ())
				player.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			// The player is pinned to this object every frame, and velocity is cleared so physics
			// cannot pull it free.
			player.transform.position = gameObject.transform.position;
		} 
	}
	void OnTriggerEnter2D (Collider2D collision) {

		if (collision.gameObject == player && !taking) {
			// Removing DragObj takes away the player's control for the rest of the scene.
			Destroy (player.GetComponent<DragObj>());
			taking = true;

		}
	}

}
