/*
 * On the player's first entry this turns off the camera's follow script and slides the camera 21.5
 * units right over 1.4 s. It also disables the player's auto-attack and dragging, shows last and
 * changes the music.
 */
using DG.Tweening;
using UnityEngine;

public class TriggerEndCamera : MonoBehaviour {

	// Start is called before the first frame update
	public GameObject cameraObj;
	bool followStopped = false;
	public GameObject last;
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D (Collider2D collision) {
		if (!followStopped && collision.tag == Pub.STRING_TAG_PLAYER) {
			cameraObj.GetComponent<CameraScript> ().enabled = false;
			cameraObj.transform.DOBlendableLocalMoveBy (new Vector3 (21.5f, 0, 0), 1.4f).SetEase (Ease.OutQuart);
			collision.GetComponent<PlayerAutoAttack>().enabled = false;
			collision.GetComponent<DragObj>().enabled = false;
			last.SetActive(true);
			cameraObj.GetComponent<CameraFollow1_24> ().ChangeMusic ();
			followStopped = true;
		}

	}
}
