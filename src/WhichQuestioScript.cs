using UnityEngine;

public class WhichQuestioScript : MonoBehaviour {

	// Start is called before the first frame update
	public GameObject yes,no;
	GameObject player;
	void Start () {
		player = GameObject.Find("Player");
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D collision) {
		if (collision.tag == Pub.STRING_TAG_PLAYER) {
			// The answer shown depends on whether auto attack is still enabled when the player
			// arrives.
			if (player.GetComponent<PlayerAutoAttack> ().enabled) {
				no.SetActive (true);
				yes.SetActive (false);
			} else {
				no.SetActive (false);
				yes.SetActive (true);
			}
			// The trigger is removed so the answer cannot change later.
			Destroy (gameObject);
		}
	}
}
