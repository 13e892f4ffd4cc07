/*
 * Each frame, while the player's position lies inside this object's BoxCollider2D bounds, applies
 * this zone's jump permission, collider choice and collision detection mode to the player. Outside
 * the zone, it restores jumping, the polygon collider and the mode saved in Start.
 */
using UnityEngine;
using static Pub;

//给盒子挂上这个脚本就能使玩家只能跳一次
public class BoxAndJump : MonoBehaviour
{
    //检测这个东西
    public GameObject player;
    //检测盒子，玩家是否能跳
    public bool jump;
    //如果为真，则玩家不能进入这个盒子
    public bool box = true;
    public bool continues;

    private CollisionDetectionMode2D originalMode;
    // Use this for initialization
    void Start()
    {
        if (player==null)
        {
            player = GameObject.Find("Player");
        }
        // Saved once, so leaving the zone returns the player to its starting mode.
        originalMode =player.GetComponent<Rigidbody2D>().collisionDetectionMode;
    }

    // Update is called once per frame
    void Update()
    {
        if (!player.GetComponent<Rigidbody2D>())
        {
            return;
        }
        Bounds bounds = GetComponent<BoxCollider2D>().bounds;
        if (GM.Instance.CountainPoint(bounds,player.transform.position))
        {
            //玩家进入这个位置
            player.GetComponent<Player>().CanJump = jump;
            //盒子碰撞检测
            player.GetComponent<BoxCollider2D>().enabled = box;
            //边缘碰撞检测
            player.GetComponent<PolygonCollider2D>().enabled = !box;
            if (continues)
            {
                player.GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
            }
            else
            {
                player.GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Discrete;
            }
        }
        else
        {
            // Runs every frame while the player is outside, so several enabled zones overwrite
            // each other. BoxAndJumpOne enables only the zones whose x range holds the player.
            player.GetComponent<Player>().CanJump = true;
            //盒子碰撞检测
            player.GetComponent<BoxCollider2D>().enabled = false;
            //边缘碰撞检测
            player.GetComponent<PolygonCollider2D>().enabled =  true;
            player.GetComponent<Rigidbody2D>().collisionDetectionMode = originalMode;

        }
    }
}
