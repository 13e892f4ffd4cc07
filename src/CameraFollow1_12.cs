/*
 * Sets CameraScript's minimum height from the heights of two boxes: 4.5 once the second box is
 * below 13.5, otherwise 15.5 once the first box is above 13.5; in any other case the last value
 * stays.
 */
using UnityEngine;

public class CameraFollow1_12 : MonoBehaviour
{
	public GameObject player;
	public GameObject exclamationBox;
	public GameObject exclamationBox2;
	// Use this for initialization
	void Start()
	{
        if(!player)
        {
            player = GameObject.Find("Player");
        }
	}

	// Update is called once per frame
	void Update()
	{
		if ( GetComponent<CameraScript>() == null )
		{
			return;
		}
		if ( exclamationBox2.transform.position.y < 13.5 )
		{
			GetComponent<CameraScript>().m_LimitYMinHeight = 4.5f;
		}
		else if ( exclamationBox.transform.position.y > 13.5 )
		{
			GetComponent<CameraScript>().m_LimitYMinHeight = 15.5f;
		}
	}
}
