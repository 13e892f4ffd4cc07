using UnityEngine;

public class Teleport : MonoBehaviour
{
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only objects tagged as the player move. Position is set directly, so the Rigidbody2D
    /// velocity is kept.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == Pub.STRING_TAG_PLAYER)
        {
            collision.transform.position = target.transform.position;
        }
    }
}
