using UnityEngine;

public class UIOriginalPosition : MonoBehaviour
{
	public GameObject target;
	private Vector3 originalPosition;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

		// Pins this UI element to the target's screen position every frame; needs a camera tagged
		// MainCamera.
		transform.position = Camera.main.WorldToScreenPoint(target.transform.position);
	}
}
