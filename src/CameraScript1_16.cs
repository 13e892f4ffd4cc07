/*
 * Runs a scripted stage on the camera object. Start loads this stage's clips and puts the default
 * track back on the "Bgm" source. Once the player passes x = 33, and only while a CameraScript
 * sits on the same object, Wait freezes the player, widens the camera, slides the trigger and
 * plays the intro text. When the intro ends, it frees the player, starts the stage music and
 * timer, and wakes the enemies. Other objects call Faild or Success, which play the result text
 * and then hand off to GM's defeat or win dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
/// <summary>
/// 控制关卡1-16剧情的导演脚本
/// </summary>
public class CameraScript1_16 : MonoBehaviour
{
    public GameObject textStart;
    public Timer time;
    public GameObject player;
    public GameObject trigger;
    public GameObject[] enemy;
    public GameObject textFailed;
    public GameObject textSucess;
    /// <summary>
    /// Set as soon as Wait is called, so the intro runs at most once.
    /// </summary>
    bool stageStarted = false;
    //失败之后要停止的活动
    public GameObject[] needStop;
    AudioClip clipBegin;
    AudioClip clipBGM;
    AudioClip clipFaild;
    AudioClip clipCongratulations;
    AudioClip originalBGM;
    // Start is called before the first frame update
    void Start()
    {
        //自动找到玩家
        if (!player)
        {
            player=GameObject.Find("Player");
        }
        //加载所有当前机关的音频
        clipBegin = Resources.Load("Audio/house_begin") as AudioClip;
        clipBGM=Resources.Load("Audio/Bgm/house") as AudioClip;
        clipFaild=Resources.Load("Audio/error") as AudioClip;
        clipCongratulations=Resources.Load("Audio/congratulations") as AudioClip;
        originalBGM=Resources.Load("Audio/Bgm/bgm1") as AudioClip;
        AudioSource bgm = GameObject.Find("Bgm").GetComponent<AudioSource>();
        // The clip is swapped and restarted only when a different one is loaded, so an
        // already-correct track keeps playing without a restart.
        if(bgm.clip!=originalBGM){
            bgm.Stop();
            bgm.clip=originalBGM;
            bgm.Play();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Wait writes m_MinWidth on this component, so the stage cannot start until a CameraScript
        // is present.
        if (GetComponent<CameraScript>() == null)
        {
            return;
        }
        if (!stageStarted && player.transform.position.x >= 33)
        {
            Wait();
            stageStarted=true;
        }
    }

    void Wait()
    {
        AudioSource bgm = GameObject.Find("Bgm").GetComponent<AudioSource>();
        bgm.Stop();
        // The stage clip is only assigned here; it starts playing in the sequence callback once
        // the intro is over.
        bgm.clip = clipBGM;
        AudioManager.Instance.Play(clipBegin, 1);
        //镜头
        GetComponent<CameraScript>().m_MinWidth=30;
        // Blendable moves add an offset, so the trigger ends 15 units left of where it was, over 3
        // s.
        trigger.GetComponent<Transform>().DOBlendableLocalMoveBy(new Vector2(-15, 0), 3);
        player.GetComponent<Player>().Stop(true);
        //开始文字动画
        Sequence startAnim = DOTween.Sequence();
        // Timeline: 0.5 s slide in, 2.5 s hold, 0.5 s fade while scaling to 2, then a 1.5 s pause,
        // so the callback fires about 5 s after Wait.
        startAnim
        .Append(textStart.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f).SetEase(Ease.OutBack))
        .AppendInterval(2.5f)
        .Append(textStart.GetComponent<Image>().DOFade(0, 0.5f))
        .Join(textStart.GetComponent<RectTransform>().DOScale(2, 0.5f))
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            Destroy(textStart);
            // PlayerPositionScript is enabled only here, so its out-of-house failure check cannot
            // fire during the intro.
            player.GetComponent<PlayerPositionScript>().enabled=true;
            player.GetComponent<Player>().Stop(false);
            bgm.Play();
            time.gameObject.SetActive(true);
            foreach (GameObject e in enemy)
            {
                e.gameObject.GetComponent<EnemySameJump>().enabled=true;
            }
        });
    }

    /// <summary>
    /// Null entries are skipped. Enemy behaviours are destroyed rather than disabled, so a later
    /// call cannot re-enable them.
    /// </summary>
    public void Faild()
    {
        foreach (var toStop in needStop)
        {
            if (toStop)
            {
                Debug.Log("停止"+toStop.name);
                //移动平台
                if (toStop.GetComponent<MoveObject>())
                {
                    toStop.GetComponent<MoveObject>().ActionStop();
                }
                //敌人
                if (toStop.GetComponent<EnemySameJump>())
                {
                    Destroy(toStop.GetComponent<EnemySameJump>());
                }
                if (toStop.GetComponent<EnemyFollow>())
                {
                    Destroy(toStop.GetComponent<EnemyFollow>());
                }
            }
        }
        //文字动画
        AudioManager.Instance.Play(clipFaild, 1);
        time.Stop();
        Sequence startAnim = DOTween.Sequence();
        // The defeat dialog is requested 2 s after Faild: 0.5 s of text slide plus a 1.5 s
        // interval.
        startAnim
        .Append(textFailed.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f).SetEase(Ease.OutBack))
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {

            Debug.Log("Faild对话框");
            
            GM.Instance.DefeatDialog();
        });
    }
    public void Success()
    {
          AudioManager.Instance.Play(clipCongratulations, 1);
         // A defeat dialog that is already open is found by its instantiated clone name and hidden
         // before the success text plays.
         if(GameObject.Find("DefeatDialog(Clone)")){
            GameObject.Find("DefeatDialog(Clone)").SetActive(false);
        }
           
        //文字动画
        Sequence startAnim = DOTween.Sequence();
        startAnim
        .Append(textSucess.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f).SetEase(Ease.OutBack))
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            Debug.Log("成功对话框");
            GM.Instance.WinDialog();
        });
    }
}
