using UnityEngine;

public class AddForceToChain : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Pushes the rigidbody by 10 along x every 5 seconds, forever, by re-invoking itself.
		Invoke( "Add", 5 );
	}

	// Update is called once per frame
	void Update()
	{

	}

	void Add()
	{
		GetComponent<Rigidbody>().AddForce( new Vector3( 10, 0, 0 ) );
		Invoke( "Add", 5 );
	}
}
