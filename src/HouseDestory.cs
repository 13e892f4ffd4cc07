/*
 * Waits for the object's local Y rotation to reach about zero. Then, one time only, it gives the
 * children of top and back 3D rigid bodies and colliders and blasts them apart around
 * powerPosition.
 */
using UnityEngine;
/// <summary>
/// 房屋摧毁脚本脚本
/// </summary>
public class HouseDestory : MonoBehaviour
{
    public GameObject top;
    public GameObject back;
    public GameObject powerPosition;
    private bool destroyed = false;
    void Start()
    {

    }

    void Update()
    {
        if (!destroyed)
        {
            // eulerAngles.y is reported in [0, 360), so only readings below 0.01 match. A rotation
            // of -0.005 reads as 359.995 and does not match.
            if(Mathf.Abs(transform.localRotation.eulerAngles.y)<0.01){
                Action();
                destroyed=true;
            }
        }
    }
    private void Action()
    {
        foreach (Transform t in top.transform)
        {
            // Children that already have a 2D box collider get no 3D body.
            if (!t.gameObject.GetComponent<BoxCollider2D>())
            {
                t.gameObject.AddComponent<Rigidbody>();
                t.gameObject.AddComponent<BoxCollider>();
            }
        }
        foreach (Transform t in back.transform)
        {
            if (!t.gameObject.GetComponent<BoxCollider2D>())
            {
                t.gameObject.AddComponent<Rigidbody>();
                t.gameObject.AddComponent<BoxCollider>();
            }
        }
        // Only colliders within radius 10 that have a Rigidbody receive the 3000 explosion force,
        // and Unity weakens it with distance from the centre.
        foreach (Collider c in Physics.OverlapSphere(powerPosition.transform.position, 10))
        {
            if (c.GetComponent<Rigidbody>())
            {
                c.GetComponent<Rigidbody>().AddExplosionForce(3000, powerPosition.transform.position, 10);
            }
        }
    }
}
