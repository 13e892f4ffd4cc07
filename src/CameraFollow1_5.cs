using UnityEngine;

public class CameraFollow1_5 : MonoBehaviour {

	// Start is called before the first frame update
	public GameObject playerBoss;
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (GetComponent<CameraScript> () == null) {
			return;
		}
		// Bands: at x 13 or less the camera may fall back, with a minimum width of 12; up to 22 it
		// may not; beyond 22 it may again.
		if (playerBoss.transform.position.x <= 13f) {
			GetComponent<CameraScript> ().m_FallBack = true;
			GetComponent<CameraScript> ().m_MinWidth = 12;

		}
		if (playerBoss.transform.position.x > 13f && playerBoss.transform.position.x <= 22f) {
			GetComponent<CameraScript> ().m_FallBack = false;
		}
		if (playerBoss.transform.position.x > 22f) {
			GetComponent<CameraScript> ().m_FallBack = true;
		}
	}
}
