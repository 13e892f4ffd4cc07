/*
 * Once, delayTime seconds after start, passes the bubble's settings to GM.Instance.Speak if its
 * speak flag is set.
 */
using UnityEngine;

public class EnemyDelaySpeak : MonoBehaviour
{
	public BubbleInfo bubble = null;
	public float delayTime=0;
	void Start()
	{
		Invoke( "Speak", delayTime );
	}

	// Update is called once per frame
	void Update()
	{
	}
	void Speak()
	{
		if ( bubble.speak )
		{
			GM.Instance.Speak( gameObject, bubble.key, bubble.width, bubble.height, bubble.flip, bubble.lastTime, 50, 50 );
		}
	}
}
