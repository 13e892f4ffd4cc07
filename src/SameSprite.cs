using UnityEngine;

public class SameSprite : MonoBehaviour
{
    public SpriteRenderer target;
    SpriteRenderer render;
    // Start is called before the first frame update
    void Start()
    {
        render=GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame, so target's animated sprite changes show here too; target must be
        // assigned.
        render.sprite=target.sprite;
    }
}
