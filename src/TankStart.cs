/*
 * Intro screen before play. After 0.5 seconds, or 0.1 seconds when Pub.g_beginFlag is already set,
 * the up and down panels slide to y 356 and -356. The first key press plays clip, and the rest
 * follows on timers. At 1.5 seconds it removes text and mid and opens the panels to y 900 and
 * -900. At 2.09 seconds it calls TankGlobal.StartGame. At 3.66 seconds it plays the Bgm audio and
 * starts its MoveObject.
 */
using DG.Tweening;
using UnityEngine;

public class TankStart : MonoBehaviour
{
    public GameObject up;
    public GameObject down;
    public GameObject mid;
    public GameObject text;
    public AudioClip clip;
    private bool actionFlag;
    public TankGlobal global;
    // Start is called before the first frame update
    void Start()
    {
            if (!Pub.g_beginFlag)
            {
                Invoke("Move", 0.5f);
            }
            else
            {
                Invoke("Move", 0.1f);
            }

            Pub.g_beginFlag = true;

            // Bgm is removed only if BgmNew exists, while BgmMain is always removed.
            if (GameObject.Find("BgmNew"))
            {
                Destroy(GameObject.Find("Bgm"));
            }

            Destroy(GameObject.Find("BgmMain"));



        }

    // Update is called once per frame
    void Update()
    {

            // actionFlag makes the sequence run only once.
            if (Input.anyKeyDown && !actionFlag) {

                actionFlag = true;

                Action();
            }

            // With Pub.g_develop set, F10 opens the win dialog at once.
            if (Pub.g_develop && Input.GetKeyDown(KeyCode.F10))
            {
                GM.Instance.WinDialog();
            }
            
    }



    void Move() {

        up.transform.DOLocalMoveY(356, 0.1f).SetEase(Ease.Linear);
        down.GetComponent<RectTransform>().DOLocalMoveY(-356, 0.1f).SetEase(Ease.Linear);

    }

    void Action() {

            AudioManager.Instance.Play(clip, 1, false);

            Invoke("Game", 1.5f);

    }

    void Game() {

        Destroy(text);
        Destroy(mid);


        up.transform.DOLocalMoveY(900, 0.3f).SetEase(Ease.Linear);
        down.GetComponent<RectTransform>().DOLocalMoveY(-900, 0.3f).SetEase(Ease.Linear);

        Invoke("GameStart", 0.59f);
    }

    void GameStart() {

        global.StartGame();

        Invoke("PlayBGM", 1.57f);

    }

    void PlayBGM()
    {
       AudioSource audio = GameObject.Find("Bgm").GetComponent<AudioSource>();
       audio.Play();
        audio.gameObject.GetComponent<MoveObject>().ActionStart();
    }
}
