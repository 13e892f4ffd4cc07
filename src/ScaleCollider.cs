using UnityEngine;

public class ScaleCollider : MonoBehaviour {
    private BoxCollider2D c;

	// Use this for initialization
	void Start () {
        c = GetComponent<BoxCollider2D>();
    }
	
	// Update is called once per frame
	void Update () {
        // The collider works only at full x scale or more.
        if(transform.localScale.x < 1)
        {
            c.enabled = false;
            return;
        }
        c.enabled = true;
    }
}
