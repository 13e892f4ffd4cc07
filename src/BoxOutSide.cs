using DG.Tweening;
using UnityEngine;

public class BoxOutSide : MonoBehaviour
{
    public float time = 3f;

    // Use this for initialization
    void Start()
    {
        // One hop 2 units to the right with a jump height of 2, lasting `time` seconds.
        transform.DOJump(new Vector3(transform.position.x + 2, transform.position.y, transform.position.z), 2, 1, time);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
