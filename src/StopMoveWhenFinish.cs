using UnityEngine;

public class StopMoveWhenFinish : MonoBehaviour
{

    Rigidbody2D rigid;
    TankGlobal global;
    // Use this for initialization
    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();

        // Requires an object named "Global" with a TankGlobal component in the scene; otherwise
        // this throws.
        global = GameObject.Find("Global").GetComponent<TankGlobal>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is zeroed every frame once the final win is set, so forces cannot move the body
        // again.
        if(global.isLastWin)
        {
            rigid.velocity = Vector3.zero;
        }
    }
}
