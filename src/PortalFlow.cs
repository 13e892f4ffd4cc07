using UnityEngine;


public class PortalFlow : MonoBehaviour
{
    public bool forword = true;
    float x;
    float y;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(forword)
        {
            // Offset grows without limit, forward or backward at speed units per second. Texture
            // wrap makes this a seamless scroll.
            x += Time.deltaTime * speed * 1;
        }
        else
        {
            x -= Time.deltaTime * speed * 1;
        }

        // Reading .material creates a per-renderer copy of the material, so each portal scrolls on
        // its own.
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(x, y);
    }
}
