using UnityEngine;

public class AutoToMoveLayer : MonoBehaviour
{
    bool layerSwitched = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (layerSwitched)
        {
            return;
        }
        // Switches layer once, the first frame the box is exactly 1 unit wide.
        if (GetComponent<BoxCollider2D>().bounds.size.x == 1)
        {
            gameObject.layer=LayerMask.NameToLayer("MoveAndRoutateGround");
            layerSwitched=true;
        }
    }
}
