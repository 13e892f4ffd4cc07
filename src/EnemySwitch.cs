/*
 * Pushes this body upward on a repeating timer while the trigger object's x lies strictly between
 * start and end, and stops the timer once it leaves that span. Each frame it also flips every
 * child sprite vertically whenever Pub.g_gravityDown is false.
 */
using UnityEngine;

public class EnemySwitch : MonoBehaviour {
	// Start is called before the first frame update 
	public int start;
	public int end;
	public float interval;
	public float repeatTime;
	public GameObject trigger;
	bool isStartFlag = false;
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (trigger != null) {
			if (trigger.transform.position.x > start && trigger.transform.position.x < end) {
				if (!isStartFlag) {
					// isStartFlag stops the timer from being scheduled again every frame; the
					// first push comes after interval seconds.
					InvokeRepeating ("Action", interval, repeatTime);
					isStartFlag = true;
				}
			} else {
				if (IsInvoking ("Action")) {
					CancelInvoke ("Action");
					isStartFlag = false;
				}
			}
		}
		for (int i = 0; i < transform.childCount; i ++) 
		{
			Transform child = transform.GetChild(i);
			if(Pub.g_gravityDown)
			{
				child.gameObject.GetComponent<SpriteRenderer>().flipY=false;
			}
			else
			{
				child.gameObject.GetComponent<SpriteRenderer>().flipY=true;
			}
		}	
	}

	void Action () {
		Debug.Log ("Action");
		GetComponent<Rigidbody2D> ().AddForce (new Vector3 (0f, 500f, 0f));		

	}
}
