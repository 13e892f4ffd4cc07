/*
 * A block that flips gravity when GM.Instance.CollideInDerection matches a contact against up or
 * down. On a match it shakes the camera if one is assigned, asks GM to shift gravity, and briefly
 * puts a named object on the Default layer. It then plays a bouncy animation with the convert clip
 * and pushes the hitter with power, opposite to the matched direction. Each frame, its first
 * child's material follows Pub.g_gravityDown.
 */
using UnityEngine;

public class ShiftScript : MonoBehaviour
{
	public Material mu;
	public Material md;
	public Sprite su;
	public Sprite sd;
	public GameObject shakeObject;
	public string specGameObjectString;
	private int originalLayer;

	/// <summary>
	/// Size of the force given to the hitter's Rigidbody2D on each flip.
	/// </summary>
	public float power=300;

	AudioClip clip;

	void Start()
	{
		if (transform.GetChild(0).GetComponent<SpriteRenderer>())
		{
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = su;
		}
		clip = Resources.Load("Audio/convert") as AudioClip;
	}

	void Update()
	{
		// With gravity down, only the material changes; the sprite is reset to su only in the
		// other branch.
		if (Pub.g_gravityDown)
		{
			if (transform.GetChild(0).GetComponent<Renderer>())
			{
				transform.GetChild(0).GetComponent<Renderer>().material = md;
			}
		}
		else
		{
			if (transform.GetChild(0).GetComponent<Renderer>())
			{
				transform.GetChild(0).GetComponent<Renderer>().material = mu;
			}
			if (transform.GetChild(0).GetComponent<SpriteRenderer>())
			{
				transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = su;
			}
		}
	}

	void Shift()
	{
		if (shakeObject)
		{
			shakeObject.GetComponent<ShakeCamera>().enabled = true;
		}
		GM.Instance.ShiftGravity();
		// The named object drops to the Default layer for 0.05 seconds, then ResetLayer restores
		// the layer saved in originalLayer. While an earlier flip still holds it on Default, that
		// flip's reset brings it back, so Default is never saved as its layer.
		if (specGameObjectString != "")
		{
			var specObject = GameObject.Find(specGameObjectString);
			if (specObject && specObject.layer != LayerMask.NameToLayer("Default"))
			{
				originalLayer = specObject.layer;
				GameObject.Find(specGameObjectString).layer = LayerMask.NameToLayer("Default");
				Invoke("ResetLayer", 0.05f);
			}
		}
	}

	void ResetLayer()
	{
		GameObject.Find(specGameObjectString).layer = originalLayer;
	}

	/// <summary>
	/// One-slot buffer reused across collisions, so only the first contact point is ever read.
	/// </summary>
	ContactPoint2D[] contacts = new ContactPoint2D[1];

	void OnCollisionEnter2D( Collision2D collision )
	{
		// A collision with no contacts would leave contacts[0] empty, so it is ignored.
		if ( collision.contacts.Length == 0 )
		{
			return;
		}
		System.Array.Clear( contacts, 0, contacts.Length );
		collision.GetContacts( contacts );
		// && binds tighter than ||, so the test reads: a player who is not dead, or any enemy.
		if ( collision.collider.tag == Pub.STRING_TAG_PLAYER &&
		    !collision.collider.GetComponent<Player>().IsDead ||
			collision.collider.tag == Pub.STRING_TAG_ENEMY )
		{
			if ( GM.Instance.CollideInDerection( contacts[0], Vector2.up ) )
			{
                Shift();
                GM.Instance.DoBouncyAnim(transform, Vector2.up, clip, 0.31f);
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.down * power);
                // Returning here keeps the downward check below from matching too and shifting
                // gravity twice for one collision.
                return;
			}
		}

		if ( collision.collider.tag == Pub.STRING_TAG_PLAYER &&
			 !collision.collider.GetComponent<Player>().IsDead ||
			 collision.collider.tag == Pub.STRING_TAG_ENEMY )
		{
			if ( GM.Instance.CollideInDerection( contacts[0], -Vector2.up ) )
			{
                Shift();
                GM.Instance.DoBouncyAnim(transform, -Vector2.up, clip, 0.31f);
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * power);
            }
        }
	}
}
