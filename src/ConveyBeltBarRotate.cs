/*
 * Spins a belt roller in each physics step by five degrees per unit of the speed read from
 * ConveyBeltProp on its grandparent, around z in 2D and around y in 3D.
 */
using UnityEngine;

public class ConveyBeltBarRotate : MonoBehaviour
{
    private float speed = 1;
    public bool is2D = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void FixedUpdate()
    {
            // The speed is read in every step, so a change on the belt shows at once, and a
            // negative speed spins the roller the other way.
            speed = transform.parent.parent.gameObject.GetComponent<ConveyBeltProp>().speed;
        if (is2D)
        {
            transform.Rotate(Vector3.back * speed * 5);
        }
        else 
        {
            transform.Rotate(Vector3.up * speed * 5);
        }
    }
}
