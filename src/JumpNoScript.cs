using UnityEngine;

/// <summary>
/// In Start, copies the bounds of its parent's BoxCollider2D and disables that collider. Each frame
/// it passes those bounds and this object's position to GM.Instance.CountainPoint, and while the
/// player is below y 10 it sets CanJump off on a true result and on otherwise, mirroring this in
/// working.
/// </summary>
public class JumpNoScript : MonoBehaviour {

    public GameObject player;
    [HideInInspector]
    public bool working;
    private Bounds bounds;

	// Use this for initialization
	void Start () {
        // Bounds is a struct, so the stored value does not follow later parent movement.
        bounds = transform.parent.GetComponent<BoxCollider2D>().bounds;
        transform.parent.GetComponent<BoxCollider2D>().enabled = false;

    }
	
	// Update is called once per frame
	void Update () {
        if (GM.Instance.CountainPoint(bounds, transform.position))
        {
            // At y of 10 or above neither branch writes, so CanJump keeps its last value.
            if (player.transform.position.y < 10)
            {
                player.GetComponent<Player>().CanJump = false;
                working = true;
            }

        }
        else
        {
            if (player.transform.position.y < 10)
            {
                player.GetComponent<Player>().CanJump = true;
                working = false;
            }
        }
	}
}
