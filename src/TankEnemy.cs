/*
 * An enemy tank that drives along one axis at a time by setting its Rigidbody2D velocity and
 * shoots along that axis. Each LateUpdate casts two short rays ahead from its two edges. If either
 * ray hits, it picks a new random direction, which may be the same one, so it rerolls every
 * blocked frame. It also mirrors its sprite to the last horizontal direction and calls Attack
 * every frame; Attack fires only while canAttack is true, and an Invoke with a random delay turns
 * canAttack back on.
 */
using UnityEngine;

public class TankEnemy : MonoBehaviour
{
    public float speed = 1;

    private Vector2 directionLeftRight;

    private Vector2 direction;

    private int moveSecond;
    private float curTime;
    public float attackInterval = 1;

    private bool canAttack = true;

    // Start is called before the first frame update
    void Start()
    {
        moveSecond = Random.Range(4, 6);

        // Random.Range with ints excludes the upper bound, giving 0 to 3, exactly the indices Move
        // accepts.
        Move(Random.Range(0, 4));
    }

    // Update is called once per frame
    void Update()
    {
    }

    private RaycastHit2D rayInfo;
    private RaycastHit2D rayInfo2;

    void LateUpdate()
    {
        // Facing follows the last horizontal direction, so moving up or down keeps it. Before any
        // horizontal move it is zero, which gives scale 1.
        if (directionLeftRight == Vector2.left)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }

        // The rays start 0.495 to either side of the centre, so obstacles in front of either edge
        // are found, not just those at the centre. They reach 0.5 ahead and skip the "Ignore
        // Raycast" layer.
        if (direction == Vector2.right || direction == Vector2.left)
        {
            rayInfo = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.495f), direction, 0.5f, ~(1 << LayerMask.NameToLayer("Ignore Raycast")));
            rayInfo2 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.495f), direction, 0.5f, ~(1 << LayerMask.NameToLayer("Ignore Raycast")));
        }
        else
        {
            rayInfo = Physics2D.Raycast(new Vector2(transform.position.x + 0.495f, transform.position.y), direction, 0.5f, ~(1 << LayerMask.NameToLayer("Ignore Raycast")));
            rayInfo2 = Physics2D.Raycast(new Vector2(transform.position.x - 0.495f, transform.position.y), direction, 0.5f, ~(1 << LayerMask.NameToLayer("Ignore Raycast")));
        }


        if (rayInfo.transform || rayInfo2.transform)
        {
            Move(Random.Range(0, 4));
        }


        Attack();
    }

    /// <summary>
    /// directionIndex must be 0 to 3; any other value leaves the tank stopped.
    /// </summary>
    private void Move(int directionIndex)
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        Vector2 newDirection = Vector2.zero;

        if (directionIndex == 0)
        {
            newDirection = Vector2.left;
        }
        else if (directionIndex == 1)
        {
            newDirection = Vector2.right;
        }
        else if (directionIndex == 2)
        {
            newDirection = Vector2.up;
        }
        else if (directionIndex == 3)
        {
            // Vector3.down converts implicitly to the Vector2 (0, -1).
            newDirection = Vector3.down;
        }

        direction = newDirection;

        if (newDirection == Vector2.left || newDirection == Vector2.right)
        {
            directionLeftRight = newDirection;
        }

        GetComponent<Rigidbody2D>().velocity = speed * newDirection;
    }

    public GameObject proBullet;


    /// <summary>
    /// The bullet spawns half a unit ahead and flies at 5 units per second. It is named "Bullet" so
    /// other bullets' name checks see it, and isPlayers is false so it can only hit the player.
    /// </summary>
    public  void Attack()
    {
        if (canAttack)
        {
            GameObject bullet = Instantiate(proBullet, transform.position + (Vector3)direction * 0.5f, transform.rotation);
            bullet.name = "Bullet";
            bullet.GetComponent<TankBullet>().isPlayers = false;
            bullet.GetComponent<TankBullet>().setDirection(direction);

            bullet.GetComponent<Rigidbody2D>().velocity = direction * 5;

            canAttack = false;

            // The float Random.Range is inclusive, so with attackInterval 1 the next shot comes
            // after 1 to 2 seconds.
            Invoke("SetCanAttack", Random.Range(1f, attackInterval + 1)); ;
        }
    }

    void SetCanAttack() {

        canAttack = true;

    }
}
