using UnityEngine;

public class SpeakRandomBubble : MonoBehaviour
{
	public BubbleKey[] bubbles;
	public float interval=5;
	// Use this for initialization
	void Start()
	{
		if ( bubbles.Length != 0 )
		{
			// The repeat period is interval plus 5, so the default interval of 5 speaks every 10
			// seconds, starting at once.
			InvokeRepeating( "Speak", 0, interval + 5 );
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
	void Speak()
	{
		// The index is drawn from 0 up to bubbles.Length.
		var bubble = bubbles[GM.Instance.randomNotRepeat( 0, bubbles.Length )];
		GM.Instance.Speak( gameObject, bubble, 150, 50, GM.Instance.RandomBool(), 5, 50, 50 );
	}
}
