/*
 * The first time the player enters this trigger while Pub.g_key is set, six 3D rigidbodies are
 * switched to physics. A second later the key icon is hidden, the key sound plays, and the door
 * and enemy collider start their MoveObject actions. The door's 2D collider is then disabled, and
 * opened keeps all of this from running twice.
 */
using UnityEngine;

public class OpenScript : MonoBehaviour {
	
	public GameObject obj1, obj2,obj3,obj4,obj5,obj6,door;
	public GameObject enemyCollider;
	public GameObject UIKey;
	AudioClip clipOpen;
	bool opened = false;
	// Start is called before the first frame update
	void Start () {
		clipOpen = Resources.Load("Audio/key") as AudioClip;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D collision) {

		if (collision.tag == Pub.STRING_TAG_PLAYER && Pub.g_key && !opened) {
			ActionStart ();
			opened = true;
		}
	}

	void ActionStart () {
		obj1.GetComponent<Rigidbody>().isKinematic = false;
		obj2.GetComponent<Rigidbody>().isKinematic = false;
		obj3.GetComponent<Rigidbody>().isKinematic = false;
		obj4.GetComponent<Rigidbody>().isKinematic = false;
		obj5.GetComponent<Rigidbody>().isKinematic = false;
		obj6.GetComponent<Rigidbody>().isKinematic = false;
		Invoke("Open",1f);
		
	}
	void Open()
	{
		UIKey.SetActive(false);
		AudioManager.Instance.Play(clipOpen,1f,false);
		door.GetComponent<MoveObject>().ActionStart();
		enemyCollider.GetComponent<MoveObject>().ActionStart();
		door.GetComponent<BoxCollider2D>().enabled=false;
	}
}
