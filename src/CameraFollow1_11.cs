/*
 * On start, finds the player if none is assigned, and restarts the Bgm object with bgm1 when
 * another clip is loaded.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow1_11 : MonoBehaviour
{

	public GameObject player;
	bool followStopped;
  
    private AudioClip originalBGM;

    void Start()
	{
        if ( !player )
        {
		    player = GameObject.Find( "Player" );
        }

        originalBGM = Resources.Load("Audio/Bgm/bgm1") as AudioClip;
        var bgm = GameObject.Find("Bgm").GetComponent<AudioSource>();

        if(bgm.clip!=originalBGM)
        {
            bgm.Stop();
            bgm.clip = originalBGM;
            bgm.Play();
        }
	}

	void Update()
	{
		if ( GetComponent<CameraScript>() == null )
		{
			return;
		}
		// Each frame, CameraScript follows the player until x passes 55; after that, following
		// stops permanently.
		if ( player.transform.position.x <= 55 && !followStopped )
		{
			GetComponent<CameraScript>().enabled = true;
		}
		if ( player.transform.position.x > 55 && !followStopped )
		{
			GetComponent<CameraScript>().enabled = false;
			// The move is relative: the camera slides 11.31 units right of wherever it stopped,
			// over one second.
			transform.DOBlendableLocalMoveBy( new Vector3( 11.31f, 0, 0 ), 1f ).SetEase( Ease.OutQuart );
			followStopped = true;
		}
	}
}
