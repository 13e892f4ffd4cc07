/*
 * Shows the defeat panel. It finds its children by name, wires the continue and next buttons,
 * shows the saved value, and immediately saves that value plus 100. A tween sequence pops the
 * panel in, shows the plus label, nudges it down, then reloads the number from saved data and
 * destroys the label. Continue reloads the scene at build-list index 0 with a transition, and next
 * asks GM for the next dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// 失败KPI面板
/// </summary>
public class UIDefeatDialog : MonoBehaviour
{
    // UI控件
    GameObject ImageTextLose;
    GameObject ImageFace;
    GameObject TextValue;
    GameObject TextNumberValue;
    GameObject TextNumberValuePlus;
    GameObject ButtonContinue;
    GameObject ButtonNext;

    AudioClip audio;

    void Start()
    {
        InitPara();

        // For example, a saved "250" is displayed as 250 and 350 is saved at once. About 1.9 s
        // later (0.3 + 0.5 + 1 + 0.1) the callback re-reads the data and shows 350. int.Parse
        // throws on non-numeric data.
        int value = int.Parse(GM.Instance.GetValueFromData());
        TextNumberValue.GetComponent<Text>().text = value.ToString();
        value += 100;
        GM.Instance.UpdateDateValue(value.ToString());

        // dotween动画
        transform
            .DOScale(1, 0.3f)
            .SetEase(Ease.OutBack);

        Sequence sequence = DOTween.Sequence();

        sequence.AppendInterval(0.3f)
            .Append(TextNumberValuePlus.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack))
            .AppendInterval(1)
            .Append(TextNumberValuePlus.transform.DOBlendableLocalMoveBy(new Vector2(0, -50), 0.1f))
            .AppendCallback(() => {
                TextNumberValue.GetComponent<Text>().text = GM.Instance.GetValueFromData();
                Destroy(TextNumberValuePlus);
            });

        audio = (AudioClip)Resources.Load("Audio/lose");
        AudioManager.Instance.Play(audio, 1);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitPara()
    {
        ImageTextLose = transform.Find("ImageTextLose").gameObject;
        ImageFace = transform.Find("ImageFace").gameObject;
        TextValue = transform.Find("TextValue").gameObject;
        TextNumberValue = transform.Find("TextNumberValue").gameObject;
        TextNumberValuePlus = transform.Find("TextNumberValuePlus").gameObject;
        ButtonContinue = transform.Find("ButtonContinue").gameObject;
        ButtonNext = transform.Find("ButtonNext").gameObject;

        // The listeners are added in code, so the buttons need no Inspector hookup to reach these
        // handlers.
        ButtonContinue.GetComponent<Button>().onClick.AddListener(OnClickDefeatContinue);
        ButtonNext.GetComponent<Button>().onClick.AddListener(OnClickDefeatNext);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 打开继续按钮
    /// </summary>
    public void OnClickDefeatContinue()
    {
        // 转场动画
        GM.Instance.ReplaceSceneWithEffect(SceneManager.GetSceneAt(0).name);
    }

    /// <summary>
    /// 下一个按钮
    /// </summary>
    public void OnClickDefeatNext()
    {
        // What comes next is left to GM.NextDialog.
        GM.Instance.NextDialog();
    }
}
