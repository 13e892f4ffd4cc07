/*
 * Fires a bullet prefab from the player on a timer. Update adds frame time and, once it exceeds
 * attackInterval, calls Attack and resets the timer. Attack returns early when disabled or when
 * the Player is dead. Otherwise it spawns the bullet half a unit ahead in the facing direction,
 * marks it as the player's, and pushes the player back by recoil.
 */
using UnityEngine;
public class PlayerAutoAttack : MonoBehaviour {
    
    public float attackInterval = 1f;
    float currentTime;
    public float attackSpeed = 10f;
    public GameObject profebBullet;
    public Vector2 recoil = Vector2.zero;
    public bool allowAttack = true;
    GameObject player;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        currentTime += Time.deltaTime;
        if (currentTime > attackInterval)
        {
            //超过时间间隔，发射子弹
            Attack();
            // The timer resets even when Attack returned early, so re-enabling waits up to a full
            // interval.
            currentTime = 0;
        }
	}
    void Attack()
    {
        //禁用
        if (allowAttack == false)
        {
            return;
        }
        if(GetComponent<Player>().IsDead)
        {
            return;
        }
        //生成的子弹
        GameObject bullet = Instantiate(profebBullet, new Vector2(transform.position.x + 0.5f* (GetComponent<Player>().GetIsRight()?1:-1), transform.position.y), transform.rotation);
        bullet.GetComponent<NormalBullet>().isPlayers = true;
        bullet.GetComponent<NormalBullet>().SetFace(GetComponent<Player>().GetIsRight());
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2((GetComponent<Player>().GetIsRight() ? 1 : -1), 0) * attackSpeed;
        //反冲
        if(recoil!=Vector2.zero)
        {
            // Recoil x is applied against the facing: facing right, a recoil of (3, 1) becomes a
            // force of (-3, 1).
            GetComponent<Rigidbody2D>().AddForce(new Vector2((GetComponent<Player>().GetIsRight() ? -1 : 1)*recoil.x, recoil.y));
        }
    }
}
