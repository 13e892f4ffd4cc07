/*
 * The player tank, driven by WASD and Space once TankGlobal.StartGame calls SetStartGame. A held
 * key sets a Rigidbody2D velocity of 3 units per second along one axis and updates direction,
 * which both TankPlayerAnim and new bullets use. Four walking flags let one held key lock out the
 * others. Releasing that key stops the tank only when no other direction holds the lock.
 * Pub.g_finish marks the end of the round: once set, the tank stops and cannot fire. Dead, or
 * touching the finish-tagged trigger, sets it and schedules the matching dialog.
 */
using DG.Tweening;
using UnityEngine;

public class TankPlayer : MonoBehaviour
{
    public GameObject proBullet;

    public TankPlayerAnim anim;

    private Vector2 direction = Vector2.up;

    public float attackInterval = 1;

    private bool canAttack = true;



    private Timer time;

    // Start is called before the first frame update
    void Start()
    {
        // The timer is optional, and Dead checks it before stopping it.
        if(GameObject.Find("TextTime")) time = GameObject.Find("TextTime").GetComponent<Timer>();

            // The field initializer has already created the two-element array before Start fills
            // it.
            clipDeath[0] = (AudioClip)Resources.Load("Audio/die1");
            clipDeath[1] = (AudioClip)Resources.Load("Audio/die2");


        }

    private AudioClip[] clipDeath = new AudioClip[2];


    // Update is called once per frame



    private bool walkingRight = false;
    private bool walkingLeft = false;
    private bool walkingUp = false;
    private bool walkingDown = false;

    private bool startGame;

    public  AudioClip clipAttack;

    void SetCanAttack() {

        canAttack = true;

    }

    public void SetStartGame() {

        startGame = true;

    }

    void Update()
    {
            if (!startGame)
            {
                return;
            }

            // Zeroing velocity every frame keeps the tank from sliding on after the round ends.
            if (Pub.g_finish)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                return;
            }

            
            // Example: with D held, walkingRight blocks A. Releasing D clears walkingRight and
            // stops the tank, and if A is still held it takes over on the next frame.
            if (Input.GetKey(KeyCode.A) && !walkingRight && !walkingDown && !walkingUp)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-3, 0);
                direction = Vector2.left;
                anim.ResetAnim(direction);
                walkingLeft = true;
            }
            // GetKeyUp is true only in the frame the key is released.
            if (Input.GetKeyUp(KeyCode.A) && !walkingRight && !walkingDown && !walkingUp)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                anim.Stop();
                walkingLeft = false;
            }


            if (Input.GetKey(KeyCode.D) && !walkingLeft && !walkingDown && !walkingUp)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
                direction = Vector2.right;
                anim.ResetAnim(direction);
                walkingRight = true;
            }
            if (Input.GetKeyUp(KeyCode.D) && !walkingLeft && !walkingDown && !walkingUp)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                anim.Stop();
                walkingRight = false;
            }

            if (Input.GetKey(KeyCode.W) && !walkingLeft && !walkingDown && !walkingRight)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 3);
                direction = Vector2.up;
                anim.ResetAnim(direction);
                walkingUp = true;
            }
            if (Input.GetKeyUp(KeyCode.W) && !walkingLeft && !walkingDown && !walkingRight)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                anim.Stop();
                walkingUp = false;
            }


            if (Input.GetKey(KeyCode.S) && !walkingLeft && !walkingUp && !walkingRight)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, -3);
                direction = Vector2.down;
                anim.ResetAnim(direction);
                walkingDown = true;
            }
            if (Input.GetKeyUp(KeyCode.S) && !walkingLeft && !walkingUp && !walkingRight)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                anim.Stop();
                walkingDown = false;
            }

            // Holding Space calls Attack every frame, but canAttack limits it to one shot per
            // attackInterval seconds.
            if (Input.GetKey(KeyCode.Space))
            {
                Attack();
            }
        }

        

    void FixedUpdate()
    {

    }

    public void Attack()
    {

        // The shot spawns half a unit ahead at speed 5, like an enemy shot, but isPlayers is true
        // so it hits enemies. canAttack returns after attackInterval.
        if (canAttack && !Pub.g_finish)
        {
            GameObject bullet = Instantiate(proBullet, transform.position + (Vector3)direction * 0.5f, transform.rotation);
            bullet.name = "Bullet";
            bullet.GetComponent<TankBullet>().isPlayers = true;
            bullet.GetComponent<TankBullet>().setDirection(direction);

            bullet.GetComponent<Rigidbody2D>().velocity = direction * 5;

            canAttack = false;

            Invoke("SetCanAttack", attackInterval);

                AudioManager.Instance.Play(clipAttack, 0.1f, false);

            }
    }

    public void Dead() {

            // Random.Range(0, 2) yields 0 or 1, matching the two death clips.
            AudioManager.Instance.Play(clipDeath[Random.Range(0, 2)], 1, false);

            gameObject.SetActive(false);

        if(time) time.Stop();

        // If the round has already ended, no defeat is scheduled, though the tank still vanishes.
        if (!Pub.g_finish)
        {
            Pub.g_finish = true;
            Invoke("Defeat", 1.4f);
        }
            
    }

    void Defeat()
    {
        GM.Instance.DefeatDialog();
    }

    void Win()
    {
        GM.Instance.WinDialog();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        // Reaching the finish wins the round. isLastWin makes TankEnemyLast stop its tweens, and
        // the win dialog follows 0.5 seconds later.
        if (collision.tag == Pub.STRING_TAG_LOC_FINISH)
        {
            if (!Pub.g_finish)
            {
                Pub.g_finish = true;

                    GameObject.Find("Global").GetComponent<TankGlobal>().isLastWin = true;

                Invoke("Win", 0.5f);
            }
        }
    }
}
