/*
 * Runs the achievement-submission panel. On Start it locks each of the three slots according to
 * saved progress and shows a waiting message in each. When Steam is initialized it also registers
 * a stats callback and requests stats a moment later, so OnUserStatsReceived can fill the shared
 * Pub values and mark slots as claimed or not owned. The player fills in a slot's title, content
 * and picture. OnSend validates them, and the confirm box stores the slot index as text for
 * OnClickConfirmOK to read back. OnClickConfirmOK mails the slot with the collected Steam, device
 * and resolution text, and OnSendCB sets the matching Steam stat to 1 when the send succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Steamworks;
using System;
using SFB;

/// <summary>
/// 成就系统界面
/// </summary>
public class UIAchievement : MonoBehaviour
{
    // 头部Tip
    public GameObject tip;
    // 内容
    public GameObject content;

    // 音频
    private AudioClip clip;
    // 蒙板
    public GameObject mask;

    // 玩家
    public GameObject player;
    /// <summary>
    /// Cached in Start and used only by OnClickExit to call Stop(false) on the player.
    /// </summary>
    private Player playerScript;

    // 成就提交槽
    public GameObject[] slots;

    // 输入地址
    public GameObject email;

    // 消息框
    public GameObject messagebox;
    // 确认框
    public GameObject confirmbox;

    // 指引箭头
    private GameObject arrow;
    // 边界箭头
    private GameObject boundry;

    //邮件中的其他信息
    private string otherInfo;

    //Steam用户名
    private string steamName;
    //Steam用户ID
    private AccountID_t accountID;
    /// <summary>
    /// When Steam is not initialized, steamID and steamIDOwner keep their default 0, so the
    /// comparison in UpdateAvailable finds them equal and does not raise NotOwn.
    /// </summary>
    private ulong steamID;
    private ulong steamIDOwner;


    //处理成就工具
    //告诉STEAM给MONO写统计数据了
    protected Callback<UserStatsReceived_t> m_UserStatsReceived_t;

    // 视频场景专用黑幕
    public GameObject imageBlack;

    /// <summary>
    /// 获取当前成就数据
    /// </summary>
    /// <param name="pCallback"></param>
    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        // On a non-OK result every slot switches to ConfirmOnSteam in red, and the Pub stat values
        // are left as they were.
        if (pCallback.m_eResult != EResult.k_EResultOK)
        {
            UnityEngine.Debug.Log("OnUserStatsReceived");
            InfoFaided();
            return;
        }

        bool success;
        // Each GetStat writes through its out argument straight into the shared Pub fields, which
        // UpdateAvailable and OnSendCB read later.
        success=SteamUserStats.GetStat("stat_achievement_1", out Pub.g_achivement_1);
        success = SteamUserStats.GetStat("stat_achievement_2", out Pub.g_achivement_2);
        success = SteamUserStats.GetStat("stat_achievement_3", out Pub.g_achivement_3);

        Debug.Log("获取的stat_achievement_1:"+ Pub.g_achivement_1);
        Debug.Log("获取的stat_achievement_2:" + Pub.g_achivement_2);
        Debug.Log("获取的stat_achievement_3:" + Pub.g_achivement_3);
        // The slots are refreshed from the new values first, and then the raw callback is
        // broadcast on EventCenter for any other listeners.
        UpdateAvailable();
        EventCenter.Broadcast(NotificationEventType.StatRecieve, pCallback);
    }

    void Start()
    {
        // 视频场景专用
        if(imageBlack)
        {
            Sequence sequence = DOTween.Sequence();
           
            // Waits 0.1 s, then slides the black cover up to local Y 1080 over
            // Pub.g_imageBlackTime with InQuart easing.
            sequence.AppendInterval(0.1f);
            
            sequence.Append(imageBlack.transform.DOLocalMoveY(1080, Pub.g_imageBlackTime).SetEase(Ease.InQuart));
        }

        // Needs an object named AchievementsReady with an AchievementReady component in the scene,
        // or this line throws before any other setup runs.
        GameObject.Find("AchievementsReady").GetComponent<AchievementReady>().DoStart();

        
        clip = (AudioClip)Resources.Load("Audio/menu");
        playerScript = player.GetComponent<Player>();
        arrow = GameObject.Find("TipArrow");
        boundry = GameObject.Find("BoundryArrow");

        // For example, with maxLevel 15, slot 0 unlocks (15 > 12) but slot 1 stays locked (15 <=
        // 22). Slot 2 also needs the special number to be exactly 7. int.Parse throws if the saved
        // string is not numeric.
        int maxLevel = int.Parse(GM.Instance.GetMaxLevelFormData());
        slots[0].GetComponent<UIAchievementSlot>().Lock(maxLevel <= 12);
        slots[1].GetComponent<UIAchievementSlot>().Lock(maxLevel <= 22);

        int number = GM.Instance.GetSpectialNumberFromData();
        slots[2].GetComponent<UIAchievementSlot>().Lock(number !=7 || maxLevel <= 22);

        // When the tip flag is anything but "0", the guide arrow jumps to its end state and its
        // mover and the boundary arrow are destroyed. OnClickExit handles the "0" case and writes
        // "1".
        if (GM.Instance.GetAchievementTipFromData() != "0")
        {
            var mo = arrow.GetComponent<MoveObject>();
            if(mo)
            {
                mo.ActionStartImmidietly();
                Destroy(mo);
            } 
            Destroy(boundry);
        }


        // All three slots show Responsing until the stats callback, the cached refresh below, or
        // InfoFaided replaces the message.
        slots[0].GetComponent<UIAchievementSlot>().ShowInfo(true);
        slots[0].GetComponent<UIAchievementSlot>().Info(TextKey.Responsing,InfoColor.Black);
        slots[1].GetComponent<UIAchievementSlot>().ShowInfo(true);
        slots[1].GetComponent<UIAchievementSlot>().Info(TextKey.Responsing, InfoColor.Black);
        slots[2].GetComponent<UIAchievementSlot>().ShowInfo(true);
        slots[2].GetComponent<UIAchievementSlot>().Info(TextKey.Responsing, InfoColor.Black);
        string steamInfo = "";

        // Steam identity is collected only when Steam is up. Otherwise steamInfo stays empty and
        // the mail carries only device and resolution text.
        if(SteamManager.Initialized)
        {
            steamName = SteamFriends.GetPersonaName();

            //连接利用steam时设定steam启动所使用的语言
            string lang=SteamApps.GetCurrentGameLanguage();
            steamID = SteamUser.GetSteamID().m_SteamID;

            // The app owner's ID is kept so that UpdateAvailable can compare it with the running
            // user's steamID.
            steamIDOwner = SteamApps.GetAppOwner().m_SteamID;
            accountID = SteamApps.GetAppOwner().GetAccountID();

            steamInfo = "\nSteamID:" + steamID + "\n帐户名:"+ accountID
                   +"\n用户名:" + steamName + "\nSteam选择语言:" + lang + "\n游戏语言:" + Pub.g_curLanguage;
        }

        
        // If Pub.g_achivement_1 already holds something other than -1, the slots are refreshed at
        // once from the Pub values instead of waiting for the new request.
        if(Pub.g_achivement_1 != -1)
        {
            Debug.LogWarning("注意，g_achivement_1 != -1");
            UpdateAvailable();
        }

        if (SteamManager.Initialized)
        {
          
            // The callback must exist before RequestCurrentStats runs 0.05 s later. Invoke finds
            // the method by its string name, so the string must match RequestCurrentStatesDelay
            // exactly.
            m_UserStatsReceived_t = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
            Invoke("RequestCurrentStatesDelay", 0.05f);
        }
        else
        {
            Debug.Log("初始化失败 没有连接到steam");
            InfoFaided();
        }

        string deviceInfo = "\n设备模型:" + SystemInfo.deviceModel
            +"\n设备名称:"+ SystemInfo.deviceName
            +"\n设备类型:"+ SystemInfo.deviceType
            +"\n显卡设备名称:"+ SystemInfo.graphicsDeviceName
            +"\n显卡支持版本:"+ SystemInfo.graphicsDeviceVersion
            +"\n显存:"+ SystemInfo.graphicsMemorySize + "MB"
            +"\n操作系统:"+ SystemInfo.operatingSystem
            +"\nCPU处理核数:"+ SystemInfo.processorCount
            +"\nCPU类型:"+ SystemInfo.processorType
            +"\n内存大小:"+ SystemInfo.systemMemorySize + "MB";

        string resolution = "\n当前分辨率:" + Screen.width +" x "+ Screen.height;

        // otherInfo is appended to every mail body built in OnClickConfirmOK.
        otherInfo = steamInfo + deviceInfo + resolution;
    }

    void RequestCurrentStatesDelay()
    {
        // 请求用户统计信息, 然后在回调事件OnUserStatsReceived中返回数据
        SteamUserStats.RequestCurrentStats();
    }
   
    /// <summary>
    /// 初始化判断
    /// </summary>
    public void InfoFaided()
    {
        // Puts ConfirmOnSteam in red on all three slots. It is reached when Steam fails to
        // initialize or when the stats result is not OK.
        Debug.Log("调用失败");
        slots[0].GetComponent<UIAchievementSlot>().ShowInfo(true);
        slots[0].GetComponent<UIAchievementSlot>().Info(TextKey.ConfirmOnSteam, InfoColor.Red);
        slots[1].GetComponent<UIAchievementSlot>().ShowInfo(true);
        slots[1].GetComponent<UIAchievementSlot>().Info(TextKey.ConfirmOnSteam, InfoColor.Red);
        slots[2].GetComponent<UIAchievementSlot>().ShowInfo(true);
        slots[2].GetComponent<UIAchievementSlot>().Info(TextKey.ConfirmOnSteam, InfoColor.Red);
    }

    /// <summary>
    /// 更新已经领取的stat
    /// </summary>
    private void UpdateAvailable()
    {
        // Hides every message first, so any slot whose stat is not 1 ends up with no message.
        slots[0].GetComponent<UIAchievementSlot>().ShowInfo(false);
        slots[1].GetComponent<UIAchievementSlot>().ShowInfo(false);
        slots[2].GetComponent<UIAchievementSlot>().ShowInfo(false);

        if (Pub.g_achivement_1 == 1)
        {
            slots[0].GetComponent<UIAchievementSlot>().ShowInfo(true);
            slots[0].GetComponent<UIAchievementSlot>().Info(TextKey.AchievementUsed,InfoColor.Black);
        }

        if(Pub.g_achivement_2 == 1)
        {
            slots[1].GetComponent<UIAchievementSlot>().ShowInfo(true);
            slots[1].GetComponent<UIAchievementSlot>().Info(TextKey.AchievementUsed,InfoColor.Black);
        }

        if (Pub.g_achivement_3 == 1)
        {
            slots[2].GetComponent<UIAchievementSlot>().ShowInfo(true);
            slots[2].GetComponent<UIAchievementSlot>().Info(TextKey.AchievementUsed, InfoColor.Black);
        }

        Debug.Log("steamID" + steamID);
        Debug.Log("steamIDOwner" + steamIDOwner);
        // This check runs last, so a red NotOwn overwrites AchievementUsed on all three slots. For
        // example, steamID 5 with owner 9 flags every slot.
        if (steamID != steamIDOwner)
        {
            slots[0].GetComponent<UIAchievementSlot>().ShowInfo(true);
            slots[0].GetComponent<UIAchievementSlot>().Info(TextKey.NotOwn, InfoColor.Red);
            slots[1].GetComponent<UIAchievementSlot>().ShowInfo(true);
            slots[1].GetComponent<UIAchievementSlot>().Info(TextKey.NotOwn, InfoColor.Red);
            slots[2].GetComponent<UIAchievementSlot>().ShowInfo(true);
            slots[2].GetComponent<UIAchievementSlot>().Info(TextKey.NotOwn, InfoColor.Red);
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void OnClickTo()
    {
        // Hands the tip and content objects to GM together with the menu clip loaded in Start.
        GM.Instance.ToAnotherUI(tip, content, clip);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void OnClickExit()
    {
        // The panel shrinks over 0.1 s. Only after that do the message box, confirm box and
        // content hide and the tip restore to scale 1, while the mask hides immediately.
        transform
        .DOScale(0, 0.1f)
        .OnComplete(() => 
        {
            messagebox.transform.DOScale(0, 0);
            confirmbox.transform.DOScale(0, 0);
            tip.transform.DOScale(1, 0);
            content.transform.DOScale(0, 0);
        });
        mask.transform.DOScale(0, 0);

        // 取消指引
        if (GM.Instance.GetAchievementTipFromData() == "0")
        {
            // The arrow's mover plays its action and is destroyed one second later. Setting the
            // flag to "1" makes later Start calls take the skip branch instead.
            var mo = arrow.GetComponent<MoveObject>();
            if(mo)
            {
                mo.ActionStart();

                Destroy(mo, 1);
            }
            
            Destroy(boundry);
            GM.Instance.UpdateDataAchievementTip("1");
        }

        // 退出成就系统
        playerScript.Stop(false);
    }

    /// <summary>
    /// 发送
    /// </summary>
    public void OnSend(int index)
    {
        // 获取 标题 和 内容
        UIAchievementSlot slot = slots[index].GetComponent<UIAchievementSlot>();
        // Checks run in this order: title and content, then email format, then default picture.
        // The first failure shows its message and stops before the confirm box opens.
        if (slot.GetContent() == "" || slot.GetTitle() == "")
        {
            MessageShow(GM.Instance.GetText(TextKey.NoTitleOrContent.ToString()));
            return;
        }
            
        // 检查是否是邮件格式
        if (!MailHelper.IsEmail(email.GetComponent<InputField>().text))
        {
            MessageShow(GM.Instance.GetText(TextKey.EmailFormat.ToString()));
            return;
        }

        // 检查图片是不是默认的图片
        if (slot.GetDefaultPic())
        {
            MessageShow(GM.Instance.GetText(TextKey.DefaultPic.ToString()));
            return;
        }

        // 显示确认框
        ConfirmBoxShow(index);
    }

    /// <summary>
    /// 发送邮件回调
    /// </summary>
    /// <param name="success"></param>
    /// <param name="title"></param>
    /// <param name="index"></param>
    private void OnSendCB(bool success, string title, int index)
    {
        // MailHelper calls this with the same index given to SendMail. On failure the slot shows a
        // red EmailFaild with an error sound, and the message hides again after 3 s.
        Debug.Log("回调函数"+success.ToString());
        if(success)
        {
            // 更新获取
            try
            {
                // The index maps to a stat name; for example, index 1 sets stat_achievement_2 to 1
                // in Steam and in Pub, then stores the stats. If a Steam call throws, the catch
                // only logs, and the slot still shows success.
                if(index == 0)
                {
                    SteamUserStats.SetStat("stat_achievement_1", 1);
                    Pub.g_achivement_1 = 1;
                    SteamUserStats.StoreStats(); // 告诉steam服务器有统计数据
                }
                else if(index == 1)
                {
                    SteamUserStats.SetStat("stat_achievement_2", 1);
                    Pub.g_achivement_2 = 1;
                    SteamUserStats.StoreStats();
                }
                else if (index == 2)
                {
                    SteamUserStats.SetStat("stat_achievement_3", 1);
                    Pub.g_achivement_3 = 1;
                    SteamUserStats.StoreStats();
                }
            }
            catch
            {
                Debug.Log("Steam not iniialized!");
            }

            slots[index].GetComponent<UIAchievementSlot>().ShowInfo(true, "Audio/correct");
            slots[index].GetComponent<UIAchievementSlot>().Info(TextKey.EmailSuccess, InfoColor.Green);
        }
        else
        {
            slots[index].GetComponent<UIAchievementSlot>().ShowInfo(true, "Audio/error");
            slots[index].GetComponent<UIAchievementSlot>().Info(TextKey.EmailFaild, InfoColor.Red);

            Sequence sequence = DOTween.Sequence();

            sequence.AppendInterval(3).AppendCallback(() => {
                slots[index].GetComponent<UIAchievementSlot>().ShowInfo(false);
            });
        }
    }

    /// <summary>
    /// 消息框显示
    /// </summary>
    /// <param name="message"></param>
    private void MessageShow(string message)
    {
        // Pops the message box in over 0.3 s with OutBack. It needs a child named Content with a
        // Text component.
        messagebox.transform.DOScale(1, 0.3f)
            .SetEase(Ease.OutBack);

        messagebox.transform.Find("Content").GetComponent<Text>().text = message;
        AudioManager.Instance.Play(clip, 1);
    }

    /// <summary>
    /// 消息框关闭
    /// </summary>
    private void MessageClose()
    {
        messagebox.transform.DOScale(0, 0.1f);
    }

    /// <summary>
    /// 确认框关闭
    /// </summary>
    private void ConfirmClose()
    {
        confirmbox.transform.DOScale(0, 0.1f);
    }

    // 消息框 确认按钮事件
    public void onClickMessageOK()
    {
        MessageClose();
    }

    // 确认框 确认按钮事件
    public void OnClickConfirmOK()
    {
        // 找到对应的槽
        int index = int.Parse(confirmbox.transform.Find("Index").GetComponent<Text>().text);
        // The index comes back from the confirm box's Index text written by ConfirmBoxShow, so it
        // is whatever slot opened the box most recently.
        UIAchievementSlot slot = slots[index].GetComponent<UIAchievementSlot>();

        string mail = email.GetComponent<InputField>().text;
        Debug.Log("发送内容other" + otherInfo);
        string title = slot.GetTitle();
        string content = "标题:" + title
                        + "\n内容:" + slot.GetContent()
                        + "\nE-mail:" + mail
                        + otherInfo;

        byte[] pic = slot.GetPic();
        // The subject uses steamName, steamID and the 1-based slot number; without Steam these are
        // null and 0. index and steamID are passed along so OnSendCB receives the index back.
        MailHelper.SendMail("【Mess Adventrues】"+steamName+"(Steam ID:"+steamID+")的第"+(index+1)+"个成就", content, pic, index, steamID, OnSendCB);

        // The slot shows Emailing until OnSendCB replaces it with the success or failure message.
        slot.ShowInfo(true);
        slot.Info(TextKey.Emailing, InfoColor.Black);
        ConfirmClose();
    }

    // 确认框 取消按钮事件
    public void OnClickConfirmCancel()
    {
        ConfirmClose();
    }

    /// <summary>
    /// 确认框显示
    /// </summary>
    private void ConfirmBoxShow(int index)
    {
        confirmbox.transform.DOScale(1, 0.3f)
            .SetEase(Ease.OutBack);

        AudioManager.Instance.Play(clip, 1);

        // The pending slot index lives only in this Text, so opening the box again overwrites the
        // previous index.
        confirmbox.transform.Find("Index").GetComponent<Text>().text = index.ToString();
    }

    /// <summary>
    /// 获取路径
    /// </summary>
    /// <returns></returns>
    private string[] GetFilePath()
    {
        // Defaults to a one-element array holding null, so callers can read element 0 even after a
        // cancel or on an unhandled platform.
        string[] filePath = new string[1];

        ExtensionFilter[] extensions = new[]
        {
                new ExtensionFilter("Images", "jpg","jpeg","png")
        };

        // Opens a single-selection native dialog limited to jpg, jpeg and png files.
        var paths = StandaloneFileBrowser.OpenFilePanel("Select your image Mess!", "", extensions, false);

        // for windows
        if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // On platforms other than Windows and macOS the dialog's result is dropped and the
            // null default is returned.
            if (paths.Length != 0)
            {
                filePath = paths;
            }
            else
            {
                Debug.Log("用户取消选择");
            }
        }
        // for Mac
        else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (paths.Length != 0)
            {
                filePath = paths;
            }
            else
            {
                Debug.Log("用户取消选择");
            }
        }
       

        return filePath;
    }

    /// <summary>
    /// 添加图片
    /// </summary>
    public void OnClickOpenPic(int index)
    {
        string[] filePath = GetFilePath();
        
        // The null check covers a cancel or an unhandled platform; the empty-string check covers a
        // blank path.
        if(filePath[0] != null && filePath[0] != "")
        {
            StartCoroutine(WaitLoad(filePath[0], index));
            Debug.Log("Selected file with full path:" + filePath[0]);
        }
    }

    IEnumerator WaitLoad(string fileName, int index)
    {
        WWW wwwTexture = new WWW("file://"+fileName);
        Debug.Log(wwwTexture.url);
        //等待加载图片
        yield return wwwTexture;
        slots[index].GetComponent<UIAchievementSlot>().SetTexture(wwwTexture.texture);
        wwwTexture.Dispose();
    }
}
