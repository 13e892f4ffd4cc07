/*
 * Makes this object collidable on only one side of the player's depth. In 3D mode, objects flagged
 * zero are active while the player is at z = 0, and the others while the player is at any other z.
 * Outside 3D mode, forCollideEnemy objects go to Default and the others get their colliders
 * enabled. Active means the PlayerBoss layer when forCollideEnemy is set, otherwise every
 * BoxCollider2D is enabled; inactive means the Default layer or disabled colliders.
 */
using UnityEngine;

public class PlayerDimensionScript : MonoBehaviour
{
	public GameObject player;
	// Use this for initialization
	public bool zero;
	public bool forCollideEnemy;
	void Start()
	{
		if ( player == null )
		{
			player = GameObject.Find( "Player" );
		}
	}

	// Update is called once per frame
	void Update()
	{
		if ( Pub.g_3d )
		{
			if ( zero )
			{
				// This test uses exact equality, so the player's z must be exactly 0 to take this
				// branch.
				if ( player.transform.position.z == 0 )
				{
					if ( forCollideEnemy )
					{
						gameObject.layer = LayerMask.NameToLayer( "PlayerBoss" );
					}
					else
					{
						foreach ( BoxCollider2D box in GetComponents<BoxCollider2D>() )
						{
							box.enabled = true;
						}
					}
				}
				else
				{
					if ( forCollideEnemy )
					{
						gameObject.layer = LayerMask.NameToLayer( "Default" );
					}
					else
					{
						foreach ( BoxCollider2D box in GetComponents<BoxCollider2D>() )
						{
							box.enabled = false;
						}
					}
				}
			}
			else
			{
				if ( player.transform.position.z == 0 )
				{
					if ( forCollideEnemy )
					{
						gameObject.layer = LayerMask.NameToLayer( "Default" );
					}
					else
					{
						foreach ( BoxCollider2D box in GetComponents<BoxCollider2D>() )
						{
							box.enabled = false;
						}
					}
				}
				else
				{
					if ( forCollideEnemy )
					{
						gameObject.layer = LayerMask.NameToLayer( "PlayerBoss" );
					}
					else
					{
						foreach ( BoxCollider2D box in GetComponents<BoxCollider2D>() )
						{
							box.enabled = true;
						}
					}
				}
			}
		}
		else
		{
			if ( forCollideEnemy )
			{
				if ( forCollideEnemy )
				{
					gameObject.layer = LayerMask.NameToLayer( "Default" );
				}
			}
			else
			{
				foreach ( BoxCollider2D box in GetComponents<BoxCollider2D>() )
				{
					box.enabled = true;
				}
			}
		}
	}
}
