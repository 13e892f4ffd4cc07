/*
 * Lets CameraScript follow the player until the player passes x = 151.5, then turns it off for
 * good and tweens the camera to local x = 158 over 1.3 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow1_10 : MonoBehaviour
{
	public GameObject player;
	bool followStopped;

	void Start()
	{

	}

	void Update()
	{
		if ( GetComponent<CameraScript>() == null )
		{
			return;
		}
		if ( player.transform.position.x <= 151.5 && !followStopped )
		{
			GetComponent<CameraScript>().enabled = true;
		}
		if ( player.transform.position.x > 151.5 && !followStopped )
		{
			GetComponent<CameraScript>().enabled = false;
			transform.DOLocalMoveX( 158, 1.3f ).SetEase( Ease.OutQuart );
			followStopped = true;
		}
	}
}
