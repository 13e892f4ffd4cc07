using DG.Tweening;
using UnityEngine;

public class SpikeBallScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Rises 15 units over one second as soon as the ball spawns.
        transform.DOBlendableLocalMoveBy(new Vector2(0, 15), 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
