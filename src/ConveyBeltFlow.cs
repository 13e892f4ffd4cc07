using UnityEngine;

public class ConveyBeltFlow : MonoBehaviour
{
    public bool forword = true;

    private float x, y;
    private float speed;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Same speed source as the bars. The texture scrolls speed units per second along x,
        // reversed when forword is false, and y stays 0.
        speed = transform.parent.parent.gameObject.GetComponent<ConveyBeltProp>().speed;
        if (forword)
        {
            x += Time.deltaTime * speed * 1f;
        }
        else
        {
            x -= Time.deltaTime * speed * 1f;
        }

        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(x, y);
    }
}
