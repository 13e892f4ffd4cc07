using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Windows.Forms;
using Steamworks;
using LitJson;

/// <summary>
/// Hub scene script that, on entry, places the player at the exit of the level they came from,
/// opens every path already unlocked and replays the opening move only for the newest one.
/// </summary>
public class MainSceneScript : MonoBehaviour
{
    /// <summary>
    /// Indexed by level number minus one, so it needs at least as many entries as the highest
    /// stored max level and current level; a level key of "5" reads arrays[4].
    /// </summary>
    public StageKeyToExit[] arrays;

    public GameObject player;
    bool playerEnterAnim = true;

    public Transform ExitSelect;
    public Transform ExitArchievement;

    public GameObject imageBlack;
    // Use this for initialization
    void Start()
    {
        Debug.Log("后边如果出问题可以看这个GM.Instance.GetExitWinFromData()");

        Debug.Log(GM.Instance.GetExitWinFromData());

        // The win-exit flag is cleared right after it is read, so the win dialog and win sound
        // play only once per win.
        if (GM.Instance.GetExitWinFromData() == "1")
        {
            Debug.Log("为什么会有bug");
            Debug.Log("int.Parse(GM.Instance.GetMaxLevelFormData())" + int.Parse(GM.Instance.GetMaxLevelFormData()));
            // Raising the stored max level to 19 here means that, after this win, the hub loop
            // below opens every path up to level 19.
            if (int.Parse(GM.Instance.GetMaxLevelFormData()) < 19)
            {
                Debug.Log("已经设置最大值19关");
                GM.Instance.UpdateDataMaxLevel("19");
            }

            GM.Instance.UpdateExitWin("0");

            GameObject.Find("Canvas/UI").transform.Find("WinExitDialog").DOScale(1, 0.3f)
        .SetEase(Ease.OutBack);

            AudioClip clip = (AudioClip)Resources.Load("Audio/win");
            AudioManager.Instance.Play(clip, 1f);
        }

        // Exit placement is deferred a moment instead of running in Start; the short delay gives
        // other objects' Start calls a chance to run first.
        Invoke("DeleyForStand", 0.01f);
        if (imageBlack)
        {
            imageBlack.transform.DOLocalMoveY(1080, Pub.g_imageBlackTime).SetEase(Ease.InQuart);
        }

        // ResetSomeValue may shift gravity back to down; the check just after it then restores the
        // hub's own gravity state saved on level entry.
        ResetSomeValue();
        // Restores the 3D flag saved by StartLevelScript when the player left the hub, overriding
        // the false set just above.
        Pub.g_3d = Pub.g_mainIs3d;
        Debug.Log("Pub.g_mainIsGravityDown" + Pub.g_mainIsGravityDown);
        Debug.Log("Pub.g_gravityDown" + Pub.g_gravityDown);
        if (!Pub.g_mainIsGravityDown)
        {
            GM.Instance.ShiftGravity();
        }

        // Level music objects are destroyed so their music does not keep playing in the hub.
        GameObject locBgmNew = GameObject.Find("BgmNew");
        if (locBgmNew)
        {
            Destroy(locBgmNew);
        }
        GameObject locBgm = GameObject.Find("Bgm");
        if (locBgm)
        {
            Destroy(locBgm);
        }
    }
    /// <summary>
    /// Chooses the exit from Pub.g_currentLevel, which holds "Select", "Achievement" or a numeric
    /// level key; any other non-numeric value makes int.Parse throw.
    /// </summary>
    void DeleyForStand()
    {
        Debug.Log("当前关卡" + Pub.g_currentLevel);
        Transform locExit = null;
        Vector2 dir = Vector2.zero;
        Direction direction;
        string maxLevel = GM.Instance.GetMaxLevelFormData();
        Debug.Log("最大关卡在MainSceneScript中" + maxLevel);

        Debug.Log("先他妈看看Pub.g_currentLevel是什么" + Pub.g_currentLevel);
        if (Pub.g_currentLevel == "Select")
        {
            locExit = ExitSelect;
            direction = locExit.GetComponent<OutPipeDirection>().direction;
            dir = GM.Instance.DirectionToVecter2(direction);
            // Every trigger up to the max level fires its moves instantly and is turned off, so
            // unlocked paths appear already open with no animation.
            for (int i = 0; i < int.Parse(maxLevel); i++)
            {
                foreach (GameObject obj in arrays[i].arraySpecTrigger)
                {
                    foreach (GameObject go in obj.GetComponent<TriggerScript>().arrayObjects)
                    {
                        go.GetComponent<MoveObject>().ActionStartImmidietly();
                    }
                    obj.SetActive(false);
                }
            }
        }
        else if (Pub.g_currentLevel == "Achievement")
        {
            locExit = ExitArchievement;
            direction = locExit.GetComponent<OutPipeDirection>().direction;
            dir = GM.Instance.DirectionToVecter2(direction);
            for (int i = 0; i < int.Parse(maxLevel); i++)
            {
                foreach (GameObject obj in arrays[i].arraySpecTrigger)
                {
                    foreach (GameObject go in obj.GetComponent<TriggerScript>().arrayObjects)
                    {
                        go.GetComponent<MoveObject>().ActionStartImmidietly();
                    }
                    obj.SetActive(false);
                }
            }
        }
        else
        {
            locExit = arrays[int.Parse(Pub.g_currentLevel) - 1].locExit;
            // Level 22 has no pipe exit: the player scales up from zero at the exit, with input
            // off for the 0.3 s the tween takes, and skips the pipe entry animation.
            if (Pub.g_currentLevel == "22")
            {
                playerEnterAnim = false;
                player.transform.position = locExit.position;
                Vector3 scale = player.transform.localScale;
                player.transform.localScale = new Vector3(0, 0, 0);
                player.transform.DOScale(scale, 0.3f).SetEase(Ease.Linear);
                player.GetComponent<Player>().enabled = false;
                Invoke("PlayerEnable", 0.3f);
            }
            else
            {
                direction = locExit.GetComponent<OutPipeDirection>().direction;
                dir = GM.Instance.DirectionToVecter2(direction);
            }
            string openUpTo = maxLevel;
            // Uses whichever is higher, the current level or the stored max, so the level just
            // left is always opened too.
            if (int.Parse(Pub.g_currentLevel) > int.Parse(maxLevel))
            {
                openUpTo = Pub.g_currentLevel;
            }
            for (int i = 0; i < int.Parse(openUpTo); i++)
            {
                foreach (GameObject obj in arrays[i].arraySpecTrigger)
                {
                    foreach (GameObject go in obj.GetComponent<TriggerScript>().arrayObjects)
                    {

                        go.GetComponent<MoveObject>().ActionStartImmidietly();
                    }
                    obj.SetActive(false);
                }
            }
        }

        // Only the path of the newest unlocked level animates with ActionStart; all older ones
        // snap open. With max level 3, arrays[2] animates and arrays[0..1] snap.
        if (int.Parse(maxLevel) > 0)
        {
            if (Pub.g_currentLevel == "Select" || Pub.g_currentLevel == "Achievement")
            {
                GameObject[] objs = arrays[int.Parse(maxLevel) - 1].objs;
                if (objs.Length != 0)
                {
                    foreach (GameObject obj in objs)
                    {
                        obj.GetComponent<MoveObject>().ActionStart();
                    }
                }
                for (int i = 0; i < int.Parse(maxLevel) - 1; i++)
                {
                    foreach (GameObject obj in arrays[i].objs)
                    {
                        obj.GetComponent<MoveObject>().ActionStartImmidietly();
                    }
                }
            }
            else if (int.Parse(maxLevel) >= int.Parse(Pub.g_currentLevel))
            {
                GameObject[] objs = arrays[int.Parse(maxLevel) - 1].objs;
                if (objs.Length != 0)
                {
                    foreach (GameObject obj in objs)
                    {
                        obj.GetComponent<MoveObject>().ActionStart();
                    }
                }
                for (int i = 0; i < int.Parse(maxLevel) - 1; i++)
                {
                    foreach (GameObject obj in arrays[i].objs)
                    {
                        obj.GetComponent<MoveObject>().ActionStartImmidietly();
                    }
                }
            }
            else
            {
                for (int i = 0; i < int.Parse(Pub.g_currentLevel) - 1; i++)
                {
                    foreach (GameObject obj in arrays[i].objs)
                    {
                        obj.GetComponent<MoveObject>().ActionStartImmidietly();
                    }
                }
            }

        }

        // After a win with music, full volume is restored and saved so it carries into later
        // sessions.
        if (Pub.g_musicWin)
        {
            AudioListener.volume = 1;

            PlayerPrefs.SetString("data_volume", AudioListener.volume.ToString());
            Pub.g_musicWin = false;
        }

        if (playerEnterAnim)
        {
            Sequence sequence = DOTween.Sequence();

            // The 0.1 s wait lets the deferred setup settle before the player is moved to the
            // exit.
            sequence.AppendInterval(0.1f);
            sequence.AppendCallback(() =>
            {
                //这行代码是为了解决小游戏场景内，玩家子弹击中导航标，玩家会向右移动的问题，具体bug解决为：玩家出水管进入主场景时，左.右键加载太晚玩家会向右移动
                //所以这儿判断方向为left时.让玩家的某个移动锁定.锁定后（留有bug可以再瞬间向左移动，不需轻易按Left键）↓
                if (dir == Vector2.left)
                {
                    player.GetComponent<Player>().Move(-0.01f, false, false);
                }
                Debug.Log("一堆bug  locExit.position.x=" + locExit.position.x);
                player.transform.position = locExit.position;
                player.GetComponent<Player>().Stop(true);
                player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                // Kinematic so gravity and collisions do not stop the player sliding out of the
                // pipe at 1.5 units/s along the exit direction.
                player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                player.GetComponent<Rigidbody2D>().velocity = dir * 1.5f;
                Debug.Log("我草泥马" + player.activeInHierarchy);
                Invoke("Visible", 0.5f);
                // Control returns after about 1.33 s (0.5 / 0.375); a different pipe length or
                // speed needs this changed.
                Invoke("Move", 0.5f / 0.375f);
            });
        }
    }
    public void Visible()
    {
        Debug.Log("我草泥马 Visible" + player.activeInHierarchy);
        player.SetActive(true);
        Debug.Log("我草泥马 Visible hou" + player.activeInHierarchy);
    }
    /// <summary>
    /// Ends the pipe exit: clears velocity and gives physics back to the player by switching to
    /// Dynamic.
    /// </summary>
    public void Move()
    {
        Debug.Log("我草泥马  in move1" + player.activeInHierarchy);
        player.GetComponent<Player>().Stop(false);
        Debug.Log("我草泥马  in move2" + player.activeInHierarchy);
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Debug.Log("我草泥马  in move3" + player.activeInHierarchy);
        player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        Debug.Log("我草泥马  in move4" + player.activeInHierarchy);
    }
    public void PlayerEnable()
    {
        player.GetComponent<Player>().enabled = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Clears per-level state so a level entered from the hub starts fresh rather than from a
    /// checkpoint.
    /// </summary>
    void ResetSomeValue()
    {
        Pub.g_save = false;
        Pub.g_3d = false;

        if (!Pub.g_gravityDown)
        {
            GM.Instance.ShiftGravity();
        }

        Pub.g_finish = false;
        Pub.g_locSave = Vector3.zero;
        Pub.g_lastNoLoc = Vector3.zero;
        Pub.g_pushTextActiveLock = true;
        Pub.g_beginFlag = false;

        Pub.g_isInMain = true;

        Pub. g_isNew = false;
    }

    public void OnClickRestart()
    {
        GM.Instance.ReplaceSceneWithEffect(SceneManager.GetSceneAt(0).name);
    }
    private void OnDisable()
    {
        Pub.g_isInMain = false;
    }
}
