/*
 * Watches the player each frame once the director has enabled it. While dead, the player loses its
 * polygon collider and is pinned once below y 2.13. Above y 17 it is moved to y 100 and frozen.
 * The first time it leaves insideCollider's bounds or |z| goes over 4, director.Faild is called.
 */
using UnityEngine;
/// <summary>
/// 查看玩家位置和状态
/// </summary>
public class PlayerPositionScript : MonoBehaviour
{
    bool hasFailed;
    public GameObject insideCollider;
    public CameraScript1_16 director;
    void Start()
    {

    }

    void Update()
    {
        if (gameObject.GetComponent<Player>().IsDead)
        {
            if (gameObject.GetComponent<PolygonCollider2D>())
            {
                gameObject.GetComponent<PolygonCollider2D>().enabled=false;
            }
            // A dead player keeps falling until y 2.13; there the body is made kinematic and
            // stopped.
            if (transform.position.y < 2.13 && gameObject.GetComponent<Rigidbody2D>())
            {

                gameObject.GetComponent<Rigidbody2D>().isKinematic=true;
                gameObject.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
            }

        }
        if (transform.position.y > 17)
        {
            transform.position=new Vector3(transform.position.x, 100, transform.position.z);
            if (GetComponent<Rigidbody2D>())
            {
                transform.GetComponent<Rigidbody2D>().velocity=Vector3.zero;
                transform.GetComponent<Rigidbody2D>().isKinematic=true;
            }
        }
        // hasFailed limits the failure call to one, since this check runs every frame.
        if (!hasFailed)
        {
            Bounds bounds = insideCollider.GetComponent<BoxCollider2D>().bounds;
            if (!GM.Instance.CountainPoint(bounds, transform.position) || Mathf.Abs(transform.position.z) > 4)
            {
                hasFailed=true;
                Debug.Log("不在屋子里");
                director.Faild();
            }
        }
    }
}
