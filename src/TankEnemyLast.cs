/*
 * A boss tank that waits until TankGlobal calls StartMove. It then plays an alert, tweens 19 units
 * down over 55 seconds with DOTween, and fires one downward bullet after 10 seconds. Player
 * bullets call Attacked, which shows a random speech bubble at most once every 3 seconds. Touching
 * the player kills it, and touching terrain destroys it. Update kills its tweens once
 * TankGlobal.isLastWin is set, which TankPlayer does on reaching the finish.
 */
using DG.Tweening;
using UnityEngine;

public class TankEnemyLast : MonoBehaviour
{
    public GameObject proBullet;

    private bool moveStarted;
    // Start is called before the first frame update

        public BubbleKey[] arraySpeakText;

        private AudioClip clipKill;

        private GameObject killEffect;

        private AudioClip clipLast;

        private bool canSpeak = true;

    void Start()
    {
            clipKill = (AudioClip)Resources.Load("Audio/punchFly");
            killEffect = (GameObject)Resources.Load("Prefabs/Effect/EffectCrash");
            clipLast = (AudioClip)Resources.Load("Audio/alert");

            // Update uses this every frame, so an object named "Global" with TankGlobal must
            // exist.
            global = GameObject.Find("Global").GetComponent<TankGlobal>();


        }
    private TankGlobal global;
    // Update is called once per frame
    void Update()
    {
            if (global.isLastWin) {
                transform.DOKill();
            }
    }

    /// <summary>
    /// TankGlobal.Enemy calls this every frame once the reserve is empty, so moveStarted keeps the
    /// alert, shot and tween to a single run.
    /// </summary>
    public void StartMove() {

        if(!moveStarted)
        {
                AudioManager.Instance.Play(clipLast, 1, false);

                // Invoke, not InvokeRepeating, so the boss fires just once.
                Invoke("Attack", 10);

                // The move is relative to the current local position and blendable with other
                // tweens on the same transform.
                transform.DOBlendableLocalMoveBy(new Vector3(0, -19, 0), 55);
            }



        moveStarted = true;

    }

    private void Attack()
    {
        // Spawns one unit below and always fires straight down, whatever the boss's rotation.
        GameObject bullet = Instantiate(proBullet, transform.position + new Vector3(0,-1,0), transform.rotation);
        bullet.name = "Bullet";
        bullet.GetComponent<TankBullet>().isPlayers = false;
        bullet.GetComponent<TankBullet>().setDirection(Vector2.down);

        bullet.GetComponent<Rigidbody2D>().velocity = Vector2.down * 5;
    }

    public void Attacked() {
        if(canSpeak)
        {
                // The index is in range of arraySpeakText, so the array must not be empty.
                // canSpeak blocks further bubbles until CanSpeak runs 3 seconds later.
                GM.Instance.Speak(gameObject, arraySpeakText[Random.Range(0, arraySpeakText.Length)], 150, 49, true, 3f, 150, -50);
                canSpeak = false;
                Invoke("CanSpeak", 3);
            }



    }

    private void CanSpeak() {

        canSpeak = true;

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
                GM.Instance.ShowObjectEffect(killEffect, collision.transform, 1);

                AudioManager.Instance.Play(clipKill, 1, false);

                collision.GetComponent<TankPlayer>().Dead();
            }
        else if (collision.name == "Stone" || collision.name == "Wall" || collision.name == "Water" || collision.name == "Grass")
        {
                Destroy(collision.gameObject);
            }
    }
}
