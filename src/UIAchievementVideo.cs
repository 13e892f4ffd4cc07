/*
 * Drives an achievement panel whose slots can be sent by email or given a picture from disk, all
 * shown and hidden by scaling objects. Start caches the menu clip and the Player, and skips the
 * arrow hint if the stored tip flag is not "0". OnClickExit sets that flag to "1" after playing
 * the hint once. Update keeps the player stopped while the panel is scaled open. The confirm box's
 * "Index" child text carries the slot index from ConfirmBoxShow to OnClickConfirmOK, and the
 * picture flow runs from GetFilePath through WaitLoad into the slot.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SFB;
using UnityEngine;
using UnityEngine.UI;
public class UIAchievementVideo : MonoBehaviour
{
    public GameObject tip;
    public GameObject content;
    private AudioClip clip;
    public GameObject mask;
    public GameObject player;
    private Player playerScript;
    public GameObject[] slots;
    public GameObject email;
    public GameObject messagebox;
    public GameObject confirmbox;
    private GameObject arrow;
    private GameObject boundry;

    public GameObject image1;
    public GameObject image2;
    public GameObject image3;
    public GameObject image4;
    public GameObject image5;
    public GameObject image6;
    public GameObject image7;

    void Start()
    {

        clip = (AudioClip)Resources.Load("Audio/menu");
        playerScript = player.GetComponent<Player>();
        int maxLevel = int.Parse(GM.Instance.GetMaxLevelFormData());
        arrow = GameObject.Find("Arrow");
        boundry = GameObject.Find("BoundryArrow");
        // A flag other than "0" means OnClickExit has already run once, so the arrow is jumped
        // straight to its end state and its MoveObject and boundary object are removed.
        if(GM.Instance.GetAchievementTipFromData() != "0")
        {
            MoveObject m = arrow.GetComponent<MoveObject>();
            if(m)
            {
                m.ActionStartImmidietly();
                Destroy(m);
            }
            Destroy(boundry);
        }
    }

    void Update()
    {
        // Open or closed is judged only by x scale: any positive value stops the player every
        // frame, and scale 0 releases it.
        if (transform.localScale.x > 0.0f)
            playerScript.Stop(true);
        else
            playerScript.Stop(false);
    }
    public void OnClickTo()
    {
        GM.Instance.ToAnotherUI(tip, content,clip);
    }
    public void OnClickExit()
    {
        // The boxes are hidden and tip/content are reset only after the 0.1 s shrink finishes, so
        // the next opening starts on the tip view.
        transform.DOScale(0, 0.1f).OnComplete(() =>
            {
                messagebox.transform.DOScale(0.0f, 0.0f);
                confirmbox.transform.DOScale(0.0f, 0.0f);
                tip.transform.DOScale(1f, 0.0f);
                content.transform.DOScale(0f, 0f);
            });
        mask.transform.DOScale(0f, 0f);
        // On the first exit the arrow move is started and its component is destroyed one second
        // later, leaving time for the move to run. Saving "1" makes Start skip the hint from then
        // on.
        if(GM.Instance.GetAchievementTipFromData() == "0")
        {
            MoveObject m = arrow.GetComponent<MoveObject>();
            if (m)
            {
                m.ActionStart();
                Destroy(m, 1.0f);
            }
            Destroy(boundry);
            GM.Instance.UpdateDataAchievementTip("1");
        }
        
    }

    public void OnSend(int index)
    {        
        UIAchievementSlot slot = slots[index].GetComponent<UIAchievementSlot>();
        // The coroutine waits a second before writing, so the "Emailing" text set below stays
        // visible for that second and is then replaced by the result.
        StartCoroutine(OnSendCB(true,"",index));
        slot.ShowInfo(true);
        slot.Info(TextKey.Emailing, InfoColor.Black);
    }

    /// <summary>
    /// With success false, the failure text is hidden again after three more seconds.
    /// </summary>
    private IEnumerator OnSendCB(bool success, string title,int index)
    {
        yield return new WaitForSeconds(1.0f);
        Debug.Log("second");
        {
            if (success)
            {
                // Each branch pairs a ShowInfo call that carries a sound resource path with the
                // text key and colour for the outcome.
                slots[index].GetComponent<UIAchievementSlot>().ShowInfo(true, "Audio/correct");
                slots[index].GetComponent<UIAchievementSlot>().Info(TextKey.EmailSuccess, InfoColor.Green);
            }
            else
            {
                slots[index].GetComponent<UIAchievementSlot>().ShowInfo(true, "Audio/error");
                slots[index].GetComponent<UIAchievementSlot>().Info(TextKey.EmailFaild, InfoColor.Red);
                Sequence sequence = DOTween.Sequence();
                sequence.AppendInterval(3f);
                sequence.AppendCallback(() =>
                    {
                        slots[index].GetComponent<UIAchievementSlot>().ShowInfo(false);
                    });
            }
        }
    }

    private void MessageShow(string message)
    {
        messagebox.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
        // Find returns null if there is no child named "Content", and the line then throws.
        messagebox.transform.Find("Content").GetComponent<Text>().text = message;

        AudioManager.Instance.Play(clip);
    }

    private void MessageClose()
    {
        messagebox.transform.DOScale(0, 0.1f);
    }

    private void ConfirmClose()
    {
        confirmbox.transform.DOScale(0, 0.1f);
    }

    public void onClickMessageOK()
    {
        MessageClose();
    }

    public void OnClickConfirmOK()
    {
        // int.Parse throws unless the hidden text is an integer, and the parsed value must be a
        // valid index into slots.
        int index = int.Parse(confirmbox.transform.Find("Index").GetComponent<Text>().text); 
        UIAchievementSlot slot = slots[index].GetComponent<UIAchievementSlot>();
        string toEmail = email.GetComponent<InputField>().text;
        string title = slot.GetTitle();
        // The message body joins the slot content, the typed address and the last entry of
        // Screen.resolutions.
        var body = "内容: " + slot.GetContent() + "\nE-mail: " + toEmail + "\n分辨率:" + Screen.resolutions[Screen.resolutions.Length - 1];
        var png = slot.GetPic();
        slot.ShowInfo(true);
        slot.Info(TextKey.Emailing, InfoColor.Black);
        ConfirmClose();
    }

    public void OnClickConfirmCancel()
    {
        ConfirmClose();
    }

    private void ConfirmBoxShow(int index)
    {
        confirmbox.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
        AudioManager.Instance.Play(clip);
        // The slot index is written into a child Text so that the OK handler can recover which
        // slot the box was opened for.
        confirmbox.transform.Find("Index").GetComponent<Text>().text = index.ToString();
    }

    private string[] GetFilePath()
    {
        // This one-element array holds null until a path is chosen. It stays that way on cancel or
        // on a platform that is neither Windows nor macOS, and the caller checks for that.
        string[] fileNames = new string[1];

        //temp[0]是选择的文件路径名
        var temp = StandaloneFileBrowser.OpenFilePanel("Select your image Mess!", "", new[] { new ExtensionFilter("Images", "jpg", "jpeg", "png") }, false);
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (temp.Length != 0)
            {
                fileNames = temp;
            }
            else
            {
                Debug.Log("用户取消选择");
            }
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (temp.Length != 0)
            {
                fileNames = temp;
            }
            else
            {
                Debug.Log("用户取消选择");
            }

        }
        return fileNames;
    }

    public void OnClickOpenPic(int index)
    {
       
        string[] fileName  = GetFilePath();
        // This rejects both null, when nothing was chosen, and an empty path.
        if (fileName[0] != null && fileName[0] != "")
        {
            StartCoroutine(WaitLoad(fileName[0],index));
            Debug.Log("Selected file with full path:" + fileName[0]);
        }
    }
    IEnumerator WaitLoad(string fileName,int index)
    {
        WWW wwwTexture = new WWW("file://" + fileName);
        Debug.Log(wwwTexture.url);
        yield return wwwTexture;
        slots[index].GetComponent<UIAchievementSlot>().SetTexture(wwwTexture.texture);
        wwwTexture.Dispose();
    }
    public void OnEndEdit()
    {
        // All seven images start their MoveObject action in the same frame.
        image1.GetComponent<MoveObject>().ActionStart();
        image2.GetComponent<MoveObject>().ActionStart();
        image3.GetComponent<MoveObject>().ActionStart();
        image4.GetComponent<MoveObject>().ActionStart();
        image5.GetComponent<MoveObject>().ActionStart();
        image6.GetComponent<MoveObject>().ActionStart();
        image7.GetComponent<MoveObject>().ActionStart();
}
}
