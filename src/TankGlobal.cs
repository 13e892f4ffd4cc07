/*
 * Level controller. Start fills the enemys container with one icon named EnemySmall per totleEnemy
 * and lays them out two per row. After StartGame, each frame spawns one enemy while fewer than
 * maxEnemy are alive, using up one icon per spawn. Kills reported by TankBullet raise killed, and
 * reaching target shows the win dialog. Pub.g_finish, shared with TankPlayer, lets only the first
 * outcome (win or defeat) through. When the icons run out on the last level (isLast), it starts
 * the boss.
 */
using UnityEngine;

public class TankGlobal : MonoBehaviour
{

    public GameObject enemys;

    private int curEnemy = 0;
    public int maxEnemy = 6;
    public int totleEnemy = 10;
    public GameObject[] profebs;

    public GameObject[] locs;

    public GameObject profebSmall;

    public Timer time;

    private int killed = 0;

    public int target = 0;

    private int curZOrder;

    public bool isLast;

    [HideInInspector]
    public bool isLastWin;

    public TankPlayer player;


    // Start is called before the first frame update

    private bool startGame;


    [HideInInspector]
    void Start()
    {
        Pub.g_finish = false;

        // The timer is stopped at the end of Start and only restarted in StartGame.
        for (int i = 0; i < totleEnemy; i++)
        {
            GameObject icon = Instantiate(profebSmall, enemys.transform);
            icon.name = "EnemySmall";

        }

        UpdatePosition();

        if (time)
        {
            time.Stop();
        }


    }

    public void StartGame() {
        if (time)
        {
            time.Restart();
        }

        player.SetStartGame();

        startGame = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (!startGame)
        {
            return;
        }

        Enemy();
    }

    void UpdatePosition()
    {
        for (int i = 0; i < enemys.transform.childCount; i++)
        {
            // Integer division pairs the icons into rows: i of 0 or 1 gives y 0, and i of 2 or 3
            // gives y -0.5. The x of 0 or 0.5 is chosen by GM.Instance.IsOdd(i).
            enemys.transform.GetChild(i).localPosition = new Vector2(GM.Instance.IsOdd(i) ? 0 : 0.5f, -i / 2 * 0.5f);
        }

    }

    void Enemy()
    {

        // This caps enemies alive at once, and KillEnemy frees a slot. Below the cap, one enemy
        // spawns per frame.
        if (curEnemy == maxEnemy)
        {
            return;
        }

        // Reserve empty: spawning stops for good. On the last level this runs every frame, relying
        // on StartMove's own guard.
        if(enemys.transform.childCount < 1)
        {
                if(isLast)
                {
                    GameObject.Find("EnemyLast").GetComponent<TankEnemyLast>().StartMove();

                    Destroy(GameObject.Find("EnemyLastSmall"));
                }

                return;
        }


        GameObject enemyPrefab = profebs[Random.Range(0, profebs.Length)];
        GameObject loc = locs[Random.Range(0, locs.Length)];

        GameObject go = Instantiate(enemyPrefab, loc.transform.position, new Quaternion(), GameObject.Find("Blocks").transform);
        go.name = "Enemy";
        // Each enemy takes two consecutive sorting orders, body then first child. So newer enemies
        // draw over older ones, and each child draws over its own body.
        go.GetComponent<SpriteRenderer>().sortingOrder = curZOrder;
        curZOrder++;
        go.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = curZOrder;
        curZOrder++;

        Transform icon = enemys.transform.GetChild(0);
        // Destroy is deferred, so detaching drops childCount at once. That lets UpdatePosition lay
        // out only the icons left and keeps the next frame's empty check right.
        icon.parent = null;
        Destroy(icon.gameObject);

        UpdatePosition();

        curEnemy++;
    }

    public void KillEnemy()
    {
        curEnemy--;
        killed++;
        CheckWin();
    }

    /// <summary>
    /// Icons shot directly also count toward target, and they also shrink the reserve.
    /// </summary>
    public void KillEnemySmall(GameObject obj)
    {
        Destroy(obj);
        killed++;
        CheckWin();
    }

    public void AttackTime()
    {
        time.SetTime(time.GetTime() - 3);
    }

    public void KillFinish()
    {
        if (!Pub.g_finish)
        {
            Pub.g_finish = true;
            // The defeat dialog appears after a 1 second delay.
            Invoke("Defeat", 1);
        }
           
    }


    void Defeat()
    {
        GM.Instance.DefeatDialog();
    }

    void CheckWin()
    {

        if(killed >= target)
        {
            // Clamped so killed never goes past target.
            killed = target;
            if (!Pub.g_finish)
            {
                Pub.g_finish = true;

                    if(time) time.Stop();

                    GM.Instance.WinDialog();
            }

        } 
          
    }
}
