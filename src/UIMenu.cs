/*
 * Main-menu button handlers. New game and settings hand off from this menu object to the matching
 * submenu through GM, using the click clip loaded in Start. Continue loads the Main scene with
 * GM's transition, and exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 菜单
/// </summary>
public class UIMenu : MonoBehaviour
{
    // 开始游戏子菜单
    public GameObject UINewGame;

    // 设置子菜单
    public GameObject UISetting;

    // 音频
    private AudioClip clip;

    void Start()
    {
        clip = (AudioClip)Resources.Load("Audio/menu");
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 新游戏
    /// </summary>
    public void OnClickNewGame()
    {
        GM.Instance.ToAnotherUI(this.gameObject, this.UINewGame, clip);
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void OnClickContinueGame()
    {
        GM.Instance.ReplaceSceneWithEffect("Main");
    }

    /// <summary>
    /// 设置
    /// </summary>
    public void OnClickSettings()
    {
        GM.Instance.ToAnotherUI(this.gameObject, this.UISetting, clip);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void OnClickExit()
    {
        // Application.Quit has no effect in the editor, so only the log line appears there.
        Application.Quit();
        Debug.Log("exit game");
    }
}
