using UnityEngine;
using DG.Tweening;

public class EnableGravity : MonoBehaviour
{
    private Collider2D boxCollider;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a BoxCollider2D; any other Collider2D type leaves this null.
        boxCollider = this.GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The collider is on only while gravity is not pointing down, and it is set every frame.
        if (Pub.g_gravityDown)
        {
            boxCollider.enabled = false;
        }
        else
        {
            boxCollider.enabled = true;
        }
    }
}
