/*
 * Pushes its object once along direction with a force of 150 at start and destroys it one second
 * later.
 */
using UnityEngine;

public class GoldOut : MonoBehaviour
{
    // down = (0, -1); left = (-1, 0); right = (1, 0); up = (0, 1)
    public Vector2 direction = Vector2.up;

	void Start ()
    {
        GetComponent<Rigidbody2D>().AddForce(direction * 150f);
        Destroy(gameObject, 1);
	}
	
	void Update ()
    {
	}
}
