/*
 * Runs a defeat dialog. Start looks up the child widgets by name and wires the continue button.
 * Show must come after Start, because it uses those lookups. Show reads the stored coin value,
 * which must parse as an integer. It saves that value plus 100 right away, pops the dialog in, and
 * animates the +100 label. Only then does it display the new total and play the lose sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIDefeatDialog19 : MonoBehaviour
{

    //=============================组件相关===================================
    GameObject ImageTextLose;
    GameObject ImageFace;

    GameObject TextValue;
    GameObject TextNumberValue;
    GameObject TextNumberValuePlus;

    GameObject ButtonContinue;
    GameObject ButtonNext;

    AudioClip audio=null;




    /// <summary>
    /// 失败对话框动画
    /// </summary>
    public void Show()
    {
        //1 金币加100,金币滚动
        int before = int.Parse(GM.Instance.GetValueFromData());
        // The old total is shown first. For a stored "250", the label reads 250, the store becomes
        // 350 at once, and the callback later shows 350.
        TextNumberValue.GetComponent<Text>().text=before.ToString();
        int after = before + 100;
        GM.Instance.UpdateDateValue(after.ToString());
        // The pop-in grows the dialog to scale 1 over 0.3 s; the label sequence waits those 0.3 s
        // before it starts.
        transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        Sequence sequence = DOTween.Sequence();
        sequence
        .AppendInterval(0.3f)
        .Append(TextNumberValuePlus.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack))
        .AppendInterval(1)
        .Append(TextNumberValuePlus.transform.DOBlendableLocalMoveBy(new Vector2(0, -50), 0.1f))
        .AppendCallback(() =>
        {
            TextNumberValue.GetComponent<Text>().text=GM.Instance.GetValueFromData();
            // The +label is removed once the new total has been written.
            Destroy(TextNumberValuePlus);
        });
        //音乐
        audio = Resources.Load("Audio/lose") as AudioClip;
        AudioManager.Instance.Play(audio, 1);

    }

    	void Start ()
	{
        InitPara();
	}
    private void InitPara()
    {
        // transform.Find searches direct children by name. A missing child returns null, and
        // reading .gameObject on it then throws.
        ImageTextLose=transform.Find("ImageTextLose").gameObject;
        ImageFace=transform.Find("ImageFace").gameObject;

        TextValue=transform.Find("TextValue").gameObject;
        TextNumberValue=transform.Find("TextNumberValue").gameObject;
        TextNumberValuePlus=transform.Find("TextNumberValuePlus").gameObject;

        ButtonContinue=transform.Find("ButtonContinue").gameObject;
        ButtonNext=transform.Find("ButtonNext").gameObject;

        // Only the continue button gets a listener here.
        ButtonContinue.GetComponent<Button>().onClick.AddListener(OnClickDefeatContinue);
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnClickDefeatContinue(){
        // Continue reloads the scene at index 0 of the loaded scenes, through GM's transition.
        GM.Instance.ReplaceSceneWithEffect(UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);
}

    public void OnClickDefeatNext(){
    GM.Instance.NextDialog();

    }

}
