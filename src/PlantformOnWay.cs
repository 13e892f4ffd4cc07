using UnityEngine;

/// <summary>
/// One-way platform: the collider is on only while the player is above y. The player can jump up
/// through it and then land on top.
/// </summary>
public class PlantformOnWay : MonoBehaviour
{
    private GameObject player;

    public float y;

    // Start is called before the first frame update
    private void Start()
    {
        // Looked up by the object name "Player". If none is found, Update throws on every frame.
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    private void Update()
    {
        if (player.transform.position.y > y)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
