using DG.Tweening;
using UnityEngine;

public class StartScript : MonoBehaviour
{

    public GameObject locStart;
    public bool left;

    public GameObject locSave;

    public GameObject[] saveDisableTriggers; //存档了，金币和固定的 告示牌 可以删除

    public float saveCameraMinWidth; //存档后，相机可以变化到某个大小

    public GameObject player;
    public GameObject camera;

    public bool isDymaticLoc;


    public GameObject imageBlack;

    // Use this for initialization

    void Start()
    {
        // Set before the save check so a level always begins in 2D, even when resumed from a save.
        Pub.g_3d = false; //一般3d都是从存档开始，所以false应该放在判断外

        Pub.g_finish = false;


        // Resuming from a save puts the camera and player at the checkpoint, either the stored
        // position or a fixed one.
        if (Pub.g_save)
        {
            if (isDymaticLoc)
            {
                camera.transform.position = Pub.g_locSave;
                player.transform.position = Pub.g_locSave;
            }
            else
            {
                camera.transform.position = locSave.transform.position;
                player.transform.position = locSave.transform.position;
            }

            foreach (GameObject go in saveDisableTriggers)
            {
                // Only the TriggerScript is removed, so the object stays in the scene but its
                // trigger can no longer fire again.
                Destroy(go.GetComponent<TriggerScript>());
            }
            // Zero means keep the camera's own minimum width.
            if (saveCameraMinWidth != 0)
            {
                camera.GetComponent<CameraScript>().m_MinWidth = saveCameraMinWidth;
            }
        }
        else
        {

            camera.transform.position = locStart.transform.position;
            player.transform.position = locStart.transform.position;
        }


        if (!Pub.g_gravityDown)
        {
            GM.Instance.ShiftGravity();
        }

        if (left)
        {
            // A tiny move makes the player start facing left.
            player.GetComponent<Player>().Move(-0.1f, false, false);
        }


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


        // The Bgm object is removed only when BgmNew exists; BgmMain is always removed.
        if (GameObject.Find("BgmNew"))
        {
            Destroy(GameObject.Find("Bgm"));
        }

        Destroy(GameObject.Find("BgmMain"));

    }

    // Update is called once per frame
    void Update()
    {

        if (Pub.g_develop && Input.GetKeyDown(KeyCode.F10))
        {
            GM.Instance.WinDialog();
        }
    }
}
