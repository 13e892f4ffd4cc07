using UnityEngine;

public class EnemyFinish : MonoBehaviour
{
	private Player player;
	public Sprite face;
	private bool faceSwapped;
	// Use this for initialization
	void Start()
	{
		// Requires an object named exactly "Player" in the scene.
		player = GameObject.Find( "Player" ).GetComponent<Player>();
	}

	// Update is called once per frame
	void Update()
	{
		// The face is swapped once, on the first frame the player is dead, and stays swapped after
		// that.
		if ( faceSwapped )
		{
			return;
		}
		if ( player.IsDead )
		{
			GetComponent<SpriteRenderer>().sprite = face;
			faceSwapped = true;
		}
	}
}
