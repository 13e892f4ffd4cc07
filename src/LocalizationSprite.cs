/*
 * Replaces its SpriteRenderer sprite with GM.GetSprite of the original sprite name, prefixed by
 * folder and a slash unless folder is empty. This runs on Start and on each Sprite notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationSprite : MonoBehaviour {

    public string folder;
    private Sprite sprite;
    private string spriteName;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>().sprite;
        // Captured once before any swap, so every later lookup uses the original name.
        spriteName = sprite.name;
        EventCenter.AddListener(NotificationEventType.Sprite, UpdateLanguage);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(NotificationEventType.Sprite, UpdateLanguage);
    }

    // Use this for initialization
    void Start () {
        UpdateLanguage();
    }

    public void UpdateLanguage()
    {
        string folder_add = "";
        if (folder != "")
            folder_add = folder + "/";

        GetComponent<SpriteRenderer>().sprite = GM.Instance.GetSprite(folder_add + spriteName);
    }
}
