using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scene controller. It runs the level start, the per-move rule pass and the defeat restart.
/// </summary>
public class PushGlobal : MonoBehaviour {

    public GameObject imageBlack;

    void Start ()
    {
        // The intro flag stays on only while the saved max level is "3", which is what PushGuide
        // checks.
        if (GM.Instance.GetMaxLevelFormData() != "3")
        {
            Pub.g_pushNew = false;
        }
        Pub.g_finish = false;
        if (imageBlack)
        {
            if (!Pub.g_beginFlag)
            {
                imageBlack.transform.DOLocalMoveY(1080, Pub.g_imageBlackTime).SetEase(Ease.InQuart);
                Pub.g_beginFlag = true;
            }
            else
            {
                imageBlack.transform.DOLocalMoveY(1080, Pub.g_imageBlackTime).SetEase(Ease.InQuart);
            }
        }
        // The rule sentences are parsed once at load, so the rules are in force before the first
        // move.
        GM.Instance.PushUpdateScentence(true);

        if (GameObject.Find("BgmNew"))
        {
            // When both background music objects exist, the older Bgm is removed so that only one
            // track plays.
            Destroy(GameObject.Find("Bgm"));
        }
        Destroy(GameObject.Find("BgmMain"));
    }

    void Update () {
        if (Pub.g_develop)
        {
            if (Input.GetKeyDown(KeyCode.F10))
            {
                GM.Instance.WinDialog();
            }
        }
    }

    bool ready = true;
    // 执行动作
    public void Condition()
    {
        // The ready flag is reset after 0.05 seconds, so calls within that window are dropped. After a
        // defeat it is never reset, which blocks any further moves.
        if (ready)
        {
            GM.Instance.PushUpdateScentence(true);
            GM.Instance.PushCheckTextEffect();
            GM.Instance.PushDoAction();
            Debug.Log("看看是否失败" + GM.Instance.IsDefeat());
            if (GM.Instance.IsDefeat())
            {
                Pub.g_finish = true;
                // A 2 second wait lets the final state be seen before the defeat dialog opens.
                Invoke("Restart", 2);
            }
            else
            {
                ready = false;
                Invoke("FlagReset", .05f);
            }
        }
        
    }

    public void ConditionDelay(float delayTime)
    {
        Invoke("Condition", delayTime);
    }

    private void FlagReset()
    {
        // A player destroyed by this step's rules is gone only now, after the frame of the check.
        if (!Pub.g_finish && GM.Instance.IsDefeat())
        {
            Pub.g_finish = true;
            Invoke("Restart", 2);
            return;
        }
        ready = true;
    }

    private void Restart()
    {
        GM.Instance.DefeatDialog();
    }
}
