using UnityEngine;

public class EnemyBoundary : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Casts 0.65 units left against the Boundary layer every frame. A hit makes the body
        // kinematic and stops it, so gravity no longer moves it.
        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, Vector2.left, 0.65f, 1 << LayerMask.NameToLayer("Boundary"));
        if (hitInfo.transform)
        {
			Debug.Log("hitInfo.transform"+hitInfo.transform.gameObject.name);
            if (GetComponent<Rigidbody2D>())
            {
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }
    }
}
