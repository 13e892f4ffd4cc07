using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StartLevelScript : MonoBehaviour
{
    public string stageKey;    // Use this for initialization

    bool active = false;
    /// <summary>
    /// Entrances ignore the player for 1.9 s, long enough for the hub's pipe exit animation to
    /// finish before the player can walk back in.
    /// </summary>
    void Start()
    {
        Invoke("Active", 1.9f);
    }
    // Update is called once per frame
    void Update()
    {

    }
    void Active()
    {
        active = true;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // This check runs before the active and tag checks, so any collider touching a numeric
        // entrance above 5 reloads the hub when g_hack is set.
        if (Pub.g_hack && stageKey !="Achievement" && stageKey != "Select" &&int.Parse(stageKey) > 5)
        {
            GM.Instance.ReplaceSceneKeyWithEffect("Main");
            return;
        }
        if (!active)
        {
            return;
        }
        if (collision.tag == Pub.STRING_TAG_PLAYER)
        {
            Pub.g_currentLevel = stageKey;
            // Saves the hub's 3D and gravity state so MainSceneScript can restore it on return.
            Pub.g_mainIs3d = Pub.g_3d;
            Pub.g_mainIsGravityDown = Pub.g_gravityDown;
            // Level 22 loads 0.3 s later instead of immediately.
            if (stageKey == "22")
            {
                Invoke("Stage22", 0.3f);
                return;
            }
            GM.Instance.ReplaceSceneKeyWithEffect(stageKey);
        }
    }

    void Stage22()
    {
        GM.Instance.ReplaceSceneKeyWithEffect(stageKey);
    }
}
