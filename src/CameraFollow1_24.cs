/*
 * Drives a scripted camera scroll and music changes for one level. Awake caches the Bgm source and
 * bgm3 before Start uses them. Start records where the two pipes and two enemies begin and, when
 * restoring from a save, narrows CameraScript's horizontal bounds. Each Update waits for the first
 * pipe to leave its starting spot, then hands the camera from CameraScript to a DOTween sequence
 * that scrolls to x=253 and gives control back. Update also swaps the Bgm and otherBgm tracks as
 * the enemies move. ChangeMusic is the public hook that puts bgm3 on otherBgm.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class CameraFollow1_24 : MonoBehaviour
{
    public GameObject player;

    private bool pipeMoved;

    public GameObject pipe;
    public GameObject pipe2;

    public GameObject Question2;

    private Vector3 originalPipePos;
    private Vector3 originalPipePos2;

    public GameObject triggerEnd;

    public GameObject saveLoc1;
    public GameObject saveLoc2;

    private bool flag;

    private Sequence seq;

    public GameObject enemy1;
    public GameObject enemy2;

    public AudioSource otherBgm;
    
    private AudioSource originalBgm;

    private AudioClip clipOther;

    private float enemyPositionX1;
    private float enemyPositionX2;

    private bool enemyMoved1;
    private bool enemyMoved2;

    private bool enemyOver1;
    private bool enemyOver2;


    // Start is called before the first frame update
    void Start()
    {
        if (!player) { 
            player = GameObject.Find("Player");
        }

        originalPipePos = pipe.transform.localPosition;
        originalPipePos2 = pipe2.transform.localPosition;

        if (Pub.g_save) {
            this.GetComponent<CameraScript>().m_MaxWidth = 258f;
            Debug.Log("Pub.g_locSave"+Pub.g_locSave.x);
            Debug.Log("saveLoc2.transform.position"+ saveLoc2.transform.position.x);
            // In Unity, Vector3 == compares approximately, so a saved location that sits on
            // saveLoc2 still matches despite small float error.
            if (Pub.g_locSave == saveLoc2.transform.position) {
                this.GetComponent<CameraScript>().m_MinWidth = 253f;
                Pub.g_3d = true;
                Debug.Log("3d");
            }
        }

        enemyPositionX1 = enemy1.transform.position.x;
        enemyPositionX2 = enemy2.transform.position.x;

        if (!originalBgm.isPlaying) {
            originalBgm.Play();
        }

    }


    private void Awake()
    {
        originalBgm = GameObject.Find("Bgm").GetComponent<AudioSource>();
        clipOther = (AudioClip)Resources.Load("Audio/Bgm/bgm3");
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<CameraScript>() == null) {
            return;
        }
        // pipeMoved makes pipe and pipe2 exclusive: whichever moves first destroys the other and
        // starts the single scroll.
        if (pipe && pipe.transform.localPosition != originalPipePos && !pipeMoved && pipe.GetComponent<BoxCollider2D>()) {
            //移动位置
            pipeMoved = true;
            Destroy(pipe2);
            Destroy(Question2);
            // If the player is already dead, this returns before CameraScript is disabled, so the
            // camera keeps following as usual.
            if (player.GetComponent<Player>().IsDead) {
                return;
            }
            this.GetComponent<CameraScript>().enabled = false;

            // Speed is in units per second for the second leg. That leg's duration is fixed when
            // the sequence is built, using the x from before the 10-unit ease-in shift. Example:
            // starting from x=200, the duration is (253-200)/2.3, about 23 seconds.
            float speed = 2.3f;

            seq = DG.Tweening.DOTween.Sequence();
            seq.Append(
                transform.DOBlendableLocalMoveBy(new Vector3(10, 0, 0), 6.5f).SetEase(Ease.InSine)
            ); 
            // 添加 setease
            seq.Append(transform.DOLocalMoveX(253f, (253f - transform.position.x)/speed).SetEase(Ease.Linear));
            // Re-enabling CameraScript with bounds of 253 to 258 keeps the camera inside the end
            // area the scroll delivered it to.
            seq.AppendCallback(() => {
                this.GetComponent<CameraScript>().enabled = true;
                this.GetComponent<CameraScript>().m_MinWidth = 253f;
                this.GetComponent<CameraScript>().m_MaxWidth = 258f;
            });

        }

        // Same scroll as above, except this pipe needs no BoxCollider2D check and Question2 is
        // left in place.
        if (pipe2 && pipe2.transform.localPosition != originalPipePos2 && !pipeMoved)
        {
            //移动位置
            pipeMoved = true;
            Destroy(pipe);
            if (player.GetComponent<Player>().IsDead)
            {
                return;
            }
            this.GetComponent<CameraScript>().enabled = false;
            float speed = 2.3f;

            seq = DG.Tweening.DOTween.Sequence();
            seq.Append(
                transform.DOBlendableLocalMoveBy(new Vector3(10, 0, 0), 6.5f).SetEase(Ease.InSine)
            );
            seq.Append(transform.DOLocalMoveX(253f, (253f - transform.position.x) / speed).SetEase(Ease.Linear));
            seq.AppendCallback(() => {
                this.GetComponent<CameraScript>().enabled = true;
                this.GetComponent<CameraScript>().m_MinWidth = 253f;
                this.GetComponent<CameraScript>().m_MaxWidth = 258f;
            });

        }

        //判断 player 死亡 kill  sql
        if (pipeMoved) {
            // Killing the sequence also drops its appended callback, so CameraScript stays
            // disabled after the player dies mid-scroll.
            if (player.GetComponent<Player>().IsDead) {
                if (seq.IsActive()) {
                    Debug.Log("屏幕不能走");
                    seq.Kill();
                }
            }
        }

            // When enemy1 moves left of its starting x, Bgm is swapped for otherBgm once; the next
            // check swaps back once, when enemy1 is more than 9 units left of the camera's x.
            if (enemy1.transform.position.x < enemyPositionX1 && !enemyMoved1) {
                Debug.Log("切换");
                enemyMoved1 = true;
                originalBgm.Stop();
                otherBgm.Play();
            }

            if (enemyMoved1 && !enemyOver1 && enemy1.transform.position.x < this.transform.position.x - 9f) {
                Debug.Log("音乐该停了");
                otherBgm.Stop();
                originalBgm.Play();
                enemyOver1 = true;
            }


        // For enemy2 this only starts otherBgm; ChangeMusic later puts bgm3 on it and sets
        // enemyOver2.
        if(enemy2.transform.position.x < enemyPositionX2 && !enemyMoved2) {
            Debug.Log("切换");
            enemyMoved2 = true;
            originalBgm.Stop();
            otherBgm.Play();
        }


    }


     public void ChangeMusic() {
        otherBgm.Stop();
        otherBgm.clip = clipOther;
        otherBgm.Play();
        enemyOver2 = true;
     }

}
