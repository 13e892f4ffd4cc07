using UnityEngine;

public class BoxSpriteLanguage : MonoBehaviour
{
	public Sprite other;
	public Sprite cns;

	private SpriteRenderer sr;
	// Use this for initialization
	void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
		// Only the "schinese" language swaps the sprite; all others keep the sprite set in the
		// editor.
		if (Pub.g_curLanguage == "schinese")
		{
			sr.sprite = cns;
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
