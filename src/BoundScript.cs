/*
 * Each frame, turns each block's collider on only while this object is at or above that block. The
 * first time this object drops below y = 3, its parent bounces down to y = -1 and loses its
 * DragObj. A clip plays, the Bgm object switches to bgm3, and the face appears 0.3 seconds later.
 */
using DG.Tweening;
using UnityEngine;

public class BoundScript : MonoBehaviour
{
	// Use this for initialization
	public GameObject[] blocks;

	private bool hasDropped;
	public GameObject face;

	private AudioClip clip;
	private AudioClip otherBGM;
	void Start()
	{
		clip = Resources.Load("Audio/trip6") as AudioClip;
		otherBGM = Resources.Load("Audio/Bgm/bgm3") as AudioClip;
	}

	// Update is called once per frame
	void Update()
	{
		foreach ( var block in blocks )
		{
			if ( transform.position.y < block.transform.position.y )
			{
				block.GetComponent<BoxCollider2D>().enabled = false;
			}
			else
			{
				block.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		if ( transform.position.y < 3 )
		{
			if ( !hasDropped )
			{
				transform.parent.DOMoveY( -1, 0.7f ).SetEase( Ease.OutBounce );
				Destroy( transform.parent.GetComponent<DragObj>() );
				Invoke( "Face", 0.3f );

				AudioManager.Instance.Play (clip, 1, false); 
				var bgm = GameObject.Find("Bgm").GetComponent<AudioSource>();
				bgm.Stop();
				bgm.clip = otherBGM;
				bgm.Play();
			}
			// Set outside the check, so the drop sequence runs only once.
			hasDropped = true;
		}
	}
	void Face()
	{
		face.SetActive( true );
	}
}
