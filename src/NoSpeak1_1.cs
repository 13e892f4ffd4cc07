using UnityEngine;

public class NoSpeak1_1 : MonoBehaviour
{

	public GameObject player;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// The Face component stays off until the player passes x 93.
		if ( player.transform.position.x < 93 )
		{
			GetComponent<Face>().enabled = false;
		}
		else
		{
			GetComponent<Face>().enabled = true;
		}
	}
}
