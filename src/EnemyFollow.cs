/*
 * Makes the object follow the object named Player on the chosen axes, with each axis clamped to
 * its own range; any axis not chosen stays where it is. With m_MoveSpeed at zero the object snaps
 * to the target, and otherwise it eases toward it.
 */
using UnityEngine;

public class EnemyFollow : MonoBehaviour
{
    private GameObject player;
    public bool x;
    public float xLeft;
    public float xRight;
    public bool y;
    public float yTop;
    public float yBottom;

    public float m_MoveSpeed;
    // Use this for initialization
    void Start()
    {
        // Looked up by name only once, at Start.
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        float targetX = transform.position.x;
        float targetY = transform.position.y;

        if (x)
        {
            targetX = player.transform.position.x;
            // Example: with xLeft 2 and xRight 8, a player at x 10 gives a target of 8.
            if (targetX < xLeft)
            {
                targetX = xLeft;
            }
            if (targetX > xRight)
            {
                targetX = xRight;
            }
        }
        if (y)
        {
            targetY = player.transform.position.y;
            if (targetY < yBottom)
            {
                targetY = yBottom;
            }
            if (targetY > yTop)
            {
                targetY = yTop;
            }
        }
        if (m_MoveSpeed == 0)
        {
            transform.position = new Vector3(targetX, targetY, transform.position.z);
        }
        else
        {
            // Each frame covers deltaTime times m_MoveSpeed of the remaining gap, for example 0.02
            // times 5 gives 10%, so the object slows as it closes in; a factor of 1 or more snaps
            // it.
            transform.position = Vector3.Lerp(transform.position, new Vector3(targetX, targetY, transform.position.z), Time.deltaTime * m_MoveSpeed);
        }
    }
}
