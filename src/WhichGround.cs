using UnityEngine;

public class WhichGround : MonoBehaviour {

	// Start is called before the first frame update
	public GameObject groundOne, groundDestory, groundEnd;
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter2D (Collider2D collision) {
		if (collision.tag == Pub.STRING_TAG_PLAYER) {
			groundOne.SetActive (false);
			groundDestory.SetActive (true);
			groundEnd.SetActive (true);
			// Destroying the trigger makes the ground swap happen only once.
			Destroy (gameObject);
		}
	}
}
