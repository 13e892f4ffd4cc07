/*
 * Adjusts this object's CameraScript each frame from the player's position, switching the vertical
 * limit on or off and setting the minimum height (and past x = 108.5, the maximum height).
 */
using UnityEngine;

public class CameraFollow1_1 : MonoBehaviour
{

	public GameObject player;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if ( GetComponent<CameraScript>() == null )
		{
			return;
		}
		// The seven x bands below do not overlap, so exactly one of them runs each frame; the two
		// checks at the end run afterwards and can override what that band set.
		if ( player.transform.position.x <= 42.5 )
		{
			GetComponent<CameraScript>().m_LimitY = true;
			GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
		}
		if ( player.transform.position.x > 42.5 && player.transform.position.x <= 43.5 )
		{
			GetComponent<CameraScript>().m_LimitY = false;
			GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
		}
		if ( player.transform.position.x > 43.5 && player.transform.position.x <= 57 )
		{
			GetComponent<CameraScript>().m_LimitY = true;
			GetComponent<CameraScript>().m_LimitYMinHeight = 6;
		}
		if ( player.transform.position.x > 57 && player.transform.position.x <= 62.9 )
		{
			GetComponent<CameraScript>().m_LimitY = false;
			GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
		}
		if ( player.transform.position.x > 62.9 && player.transform.position.x <= 108.5 )
		{
			GetComponent<CameraScript>().m_LimitY = true;
			GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
		}
		// This band sets only m_MaxHeight, so m_LimitYMinHeight keeps the value last written to
		// it.
		if ( player.transform.position.x > 108.5 && player.transform.position.x <= 116 )
		{
			GetComponent<CameraScript>().m_LimitY = false;
			GetComponent<CameraScript>().m_MaxHeight = 9;
		}
		if ( player.transform.position.x > 116 )
		{
			GetComponent<CameraScript>().m_LimitY = true;
			GetComponent<CameraScript>().m_MaxHeight = 9;
			GetComponent<CameraScript>().m_LimitYMinHeight = 9;
		}
		// Example: at x = 74 and y = 0.5, the band above sets the minimum to 3.49, then this line
		// lowers it to -1 in the same frame.
		if ( player.transform.position.y < 1 && player.transform.position.x > 73 && player.transform.position.x < 76 )
		{
			GetComponent<CameraScript>().m_LimitYMinHeight = -1;
		}
		// Checked last, so above y = 11 and left of x = 34 its 10.5 replaces the first band's
		// 3.49.
		if ( player.transform.position.y > 11 && player.transform.position.x < 34 )
		{
			GetComponent<CameraScript>().m_LimitY = true;
			GetComponent<CameraScript>().m_LimitYMinHeight = 10.5f;
		}
	}
}
