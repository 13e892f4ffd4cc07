/*
 * Replaces its Image sprite with GM.GetSprite of the name captured in Awake, prefixed by folder
 * and a slash unless folder is empty (UI and btn give UI/btn). This runs on Start and on each
 * Image notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationImage : MonoBehaviour {

    public string folder;
    private Sprite sprite;
    private string spriteName;

    private void Awake()
    {
        sprite = GetComponent<Image>().sprite;
        spriteName = sprite.name;

        EventCenter.AddListener(NotificationEventType.Image, UpdateLanguage);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(NotificationEventType.Image, UpdateLanguage);
    }

    // Use this for initialization
    void Start () {

        UpdateLanguage();
    }


    public void UpdateLanguage()
    {
        string folder_add = "";
        if (folder != "")
            folder_add = folder +"/";

        GetComponent<Image>().sprite = GM.Instance.GetSprite(folder_add + spriteName);
    }
}
