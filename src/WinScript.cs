/*
 * Saves a win through GM.UpdateExitWin("1") when the player object is active and not dead. This
 * happens either on the exit button, which then always returns to "Main", or when the application
 * quits.
 */
using UnityEngine;
//组件
using UnityEngine.UI;
public class WinScript : MonoBehaviour
{
    GameObject player;
    void Start()
    {
        player = GameObject.Find("Player");
        Debug.Log("player找到了"+player);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickExit()
    {
        // The win is saved only for an active, living player; otherwise exit just loads Main.
        if (player.activeInHierarchy && !player.GetComponent<Player>().IsDead)
        {
            //存当前场景已经通过 保存存档
            Debug.Log("已设置Pub.STRING_DATA_EXIT_WIN,正常");
            GM.Instance.UpdateExitWin("1");
        }
        GM.Instance.ReplaceSceneWithEffect("Main");
    }
    /// <summary>
    /// 退出游戏回调函数，用于保存通关状态
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("player现在如何了"+player);
        if (player.activeInHierarchy && !player.GetComponent<Player>().IsDead)
        {
            //存当前场景已经通过 保存存档
            Debug.Log("已设置Pub.STRING_DATA_EXIT_WIN,在OnApplicationQuit中");
            GM.Instance.UpdateExitWin("1");
        }
    }

}
