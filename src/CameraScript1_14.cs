/*
 * Runs a fight-stage intro and ending. On start it freezes the player and boss and pins the camera
 * at x = 18. After 0.65 s it plays the background music and a 3-2-1-"fight" countdown, and the
 * countdown's final callback hands control back to the boss, the player and the camera-follow
 * script. Each frame it then watches both health values, and the `over` flag lets the first side
 * to reach zero end the round exactly once: a delayed KO animation if the player falls, or a win
 * dialog if the boss does.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CameraScript1_14 : MonoBehaviour
{

    public GameObject number1;
    public GameObject number2;
    public GameObject number3;
    public GameObject fight;
    public GameObject k;
    public GameObject o;

    public GameObject player;
    public GameObject boss;


    private AudioSource audioSource;

    /// <summary>
    /// Set by whichever health check fires first, so later frames cannot schedule KO or Win again.
    /// </summary>
    private bool over = false;
    void Start()
    {

        Invoke("Wait", 0.65f);

        boss.GetComponent<OppsiteBoss>().enabled = false;

        // Runs at 0.2 s, before the countdown starts at 0.65 s, so the Player component stays
        // disabled until the sequence's last callback turns it back on.
        Invoke("PlayerEnable", 0.2f);
        GetComponent<CameraScript>().enabled = false;
        GetComponent<Transform>().position = new Vector2(18, GetComponent<Transform>().position.y);
        player.GetComponent<Player>().Stop(true);
        audioSource = GameObject.Find("Bgm").GetComponent<AudioSource>();
    }

    private void PlayerEnable()
    {
        player.GetComponent<Player>().enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        // The player is checked first, so if both health values reach zero in the same frame only
        // the KO path runs.
        if(!over && player.GetComponent<CharactorHp>().HpValue <= 0)
        {
            Invoke("KO", 1f);

            over = true;

            boss.GetComponent<OppsiteBoss>().Stop(true);
        }

        if(!over && boss.GetComponent<CharactorHp>().HpValue <= 0)
        {
            over = true;

            boss.GetComponent<OppsiteBoss>().Stop(true);

            Invoke("Win", 0.5f);
        }

    }

    void Win()
    {
        GM.Instance.WinDialog();
    }

    void Wait()
    {
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }

        // Each countdown step takes 1 s (0.5 s move plus 0.5 s pause), then the fight text takes
        // 1.5 s, so control returns about 4.5 s after this method starts.
        DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
        seq.Append(number3.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() => {
            Destroy(number3);
        });

        seq.Append(number2.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            Destroy(number2);
        });

        seq.Append(number1.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            Destroy(number1);
        });

        seq.Append(fight.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.Append(fight.GetComponent<Image>().DOFade(0, 0.5f));
        seq.Join(fight.GetComponent<RectTransform>().DOScale(2, 0.5f));

        seq.AppendCallback(() =>
        {
            Destroy(fight);
            boss.GetComponent<OppsiteBoss>().enabled = true;

            player.GetComponent<Player>().enabled = true;

            GetComponent<CameraScript>().enabled = true;

            player.GetComponent<Player>().Stop(false);

        });
    }

    public void KO()
    {

        DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
        seq.Append(k.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f).SetEase(Ease.OutBounce));
        seq.Append(o.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f).SetEase(Ease.OutBounce));

        AudioClip clip = Resources.Load<AudioClip>("Audio/ko");
        AudioManager.Instance.Play(clip, 1, false);
    }
}
