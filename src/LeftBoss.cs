/*
 * Moves this enemy left once the player passes a point, and knocks everything it touches off
 * screen, with a longer scripted defeat when that is the player. Update switches the Bgm source to
 * bgm4 past x=63 and starts the march past x=67.9. The trigger handler strips physics from
 * whatever it hits and spins it away with DOTween. For the player it also disables
 * CameraFollow1_23 and schedules EnemySpeak and Defeat by name through Invoke.
 */
using UnityEngine;
using DG.Tweening;

public class LeftBoss : MonoBehaviour
{
    private EnemyMoveScript ems;

    private bool isStop = true;
    private GameObject player;

    private bool playerKnocked;
    public GameObject speakEnemy;

    public GameObject camera;

    public GameObject block;

    private AudioClip clip;

    private AudioClip clipDead;
    private AudioClip clipLaugh;
    private GameObject effect;

    private AudioClip otherBGM;


    // Start is called before the first frame update
    void Start()
    {
        ems = this.GetComponent<EnemyMoveScript>();
        player = GameObject.Find("Player");
        clip = (AudioClip)Resources.Load("Audio/crash_others");
        clipDead = (AudioClip)Resources.Load("Audio/die2");
        effect = null;
        otherBGM = (AudioClip)Resources.Load("Audio/Bgm/bgm4");
        clipLaugh = (AudioClip)Resources.Load("Audio/laugh_at");
    }

    // Update is called once per frame
    void Update()
    {

        // Comparing the clip first keeps the track from restarting on every frame past x=63.
        if (player.transform.position.x > 63f) {
            AudioSource bgm = GameObject.Find("Bgm").GetComponent<AudioSource>();
            if (bgm.clip != otherBGM)
            {
                bgm.Stop();
                bgm.clip = otherBGM;
                bgm.Play();
            }
        }

        // isStop is only ever cleared, so the march does not stop if the player moves back.
        if (player.transform.position.x > 67.9)
        {
            isStop = false;
        }

        if (isStop) {
            ems.Move(0, false);
        } else {
            ems.Move(-1, false);
        }

        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.transform.tag != Pub.STRING_TAG_GROUND && collision.transform.tag != Pub.STRING_TAG_LOC_TRIGGER)
        {
            float time  = 9f;
            if (collision.tag == Pub.STRING_TAG_PLAYER)
            {
                if (playerKnocked)
                {
                    return;
                }
                // Latches, so a second touch by the player returns before any knock-back is
                // repeated.
                playerKnocked = true;
                time = 5f;
                //给character添加动画
                camera.GetComponent<CameraFollow1_23>().enabled = false;
                camera.GetComponent<CameraScript>().m_MinWidth = 11.05f;
                AudioManager.Instance.Play(clipDead, 1f);
                // Invoke looks these up by method name, so renaming EnemySpeak or Defeat silently
                // stops them from running.
                Invoke("EnemySpeak", 1.5f);
                if (!player.GetComponent<Player>().IsDead) {
                    Invoke("Defeat", 4f);
                }
                //用animator 替换显示
                Destroy(player.transform.Find("Sprite").GetComponent<Animator>());
                // The Animator was destroyed just above, so it cannot overwrite this static
                // sprite.
                player.transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Anim/mess_cry");

                //出现块阻挡
                block.SetActive(true);
                AudioManager.Instance.Play(clipLaugh, 1f);

            }
            // Removing the Rigidbody2D and stopping MoveObject leave the tween as the only thing
            // moving the object.
            if (collision.gameObject.GetComponent<Rigidbody2D>())
            {
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            }

            if (collision.gameObject.GetComponent<MoveObject>())
            {
                collision.gameObject.GetComponent<MoveObject>().ActionStop();
            }
            Destroy(collision.gameObject.GetComponent<BoxCollider2D>());

            if (collision.gameObject.GetComponent<PolygonCollider2D>())
            {
                Destroy(collision.gameObject.GetComponent<PolygonCollider2D>());
            }

            if (collision.gameObject.GetComponent<SpriteRenderer>())
            {
                collision.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            //增加角度翻滚
            collision.transform.DOBlendableLocalMoveBy(new Vector3(-100, 9, 0), time);
            // 100 yoyo loops of 0.1 s spin the object for about 10 s, longer than the 5 or 9 s
            // knock-back move.
            Sequence spin = DOTween.Sequence();
            spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180f), 0.1f));
            spin.SetLoops(100, LoopType.Yoyo);
            GM.Instance.PlayAudio(clip, collision.gameObject, 1f);
            GM.Instance.PlayUIEffectWithCheck(effect, collision.gameObject, 1f);
        }
    }


    private void EnemySpeak() {
        GM.Instance.Speak(speakEnemy, BubbleKey.BubbleSeemsFly, 500, 50, true, 10f, -50, 50);
    }

    private void Defeat()
    {
        GM.Instance.DefeatDialog();
    }

}
