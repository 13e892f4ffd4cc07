/*
 * Once the bound object falls below y = 11.6, shows the face, removes this object's EnemySpeak,
 * and hides Canvas/Bubbles while Find can still locate it.
 */
using UnityEngine;

public class CloudSpeak : MonoBehaviour
{
	public GameObject bound;
	private EnemySpeak es;

	private SpriteRenderer sr;
	public GameObject face;
	// Use this for initialization
	void Start()
	{
		es = GetComponent<EnemySpeak>();
		sr = transform.Find( "Face" ).GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update()
	{
		if ( bound.transform.position.y < 11.6 )
		{
			face.SetActive( true );
			Destroy( es );
			if ( GameObject.Find( "Canvas/Bubbles" ) )
			{
				GameObject.Find( "Canvas/Bubbles" ).SetActive( false );
			}
		}
	}
}
