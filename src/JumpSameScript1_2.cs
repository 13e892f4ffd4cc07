using UnityEngine;

/// <summary>
/// Once the player is in x 25 to 31 and below y 5, this body moves left at 1 unit/s and copies the
/// player's vertical speed.
/// </summary>
public class JumpSameScript1_2 : MonoBehaviour
{
    public GameObject player;
    private bool following;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (following) {
            this.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, player.GetComponent<Rigidbody2D>().velocity.y);
        } else {
            if (player.transform.position.x>25f&&player.transform.position.y < 5f&&player.transform.position.x<31f) {
                following = true; 
            }
        }
    }
}
