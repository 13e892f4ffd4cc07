using UnityEngine;

public class ObjectDragDestroy : MonoBehaviour {
	bool dragRemoved = false;
	// Start is called before the first frame update
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// This reads the quaternion's z component rather than an angle, but any nonzero z still
		// means the object has turned.
		if (transform.rotation.z != 0 && !dragRemoved) {
			Destroy (GetComponent<DragObj> ());
			dragRemoved = true;
		}
	}
}
