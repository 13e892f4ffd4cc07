using UnityEngine;

public class ScaleCollider : MonoBehaviour {
    private BoxCollider2D boxCollider;

	// Use this for initialization
	void Start () {
        boxCollider = GetComponent<BoxCollider2D>();
    }
	
	// Update is called once per frame
	void Update () {
        // The collider works only at full x scale or more.
        if(transform.localScale.x < 1)
        {
            boxCollider.enabled = false;
            return;
        }
        boxCollider.enabled = true;
    }
}
