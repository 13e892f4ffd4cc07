/*
 * Starts the level's intro motion on each object in objs. When the stored max level is "3" and
 * Pub.g_pushNew is set, the motions play out and the flag is cleared after 17.3 seconds. Otherwise
 * they finish at once and the flag is cleared right away.
 */
using DG.Tweening;
using UnityEngine;

public class PushGuide : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (GM.Instance.GetMaxLevelFormData() == "3" && Pub.g_pushNew)
        {
            Action(false);
            Invoke("StartGame", 17.3f);
        }
        else
        {
            Action(true);
            StartGame();
        }
        
    }

    private void StartGame()
    {
        Pub.g_pushNew = false;
    }

    /// <summary>
    /// Each entry needs a MoveObject component.
    /// </summary>
    public GameObject[] objs;
    private void Action(bool immidietly)
    {
        if (immidietly)
        {
            foreach (var item in objs)
            {
                item.GetComponent<MoveObject>().ActionStartImmidietly();
            }
        }
        else
        {
            foreach (var item in objs)
            {
                item.GetComponent<MoveObject>().ActionStart();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
