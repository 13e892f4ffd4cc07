/*
 * Keeps its Text in the current language. It fills the text from GM.Instance.GetText with the
 * key's enum name on Start and on every Text notification, listening from Awake until it is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization : MonoBehaviour {

    public TextKey key;


    private void Awake()
    {
        EventCenter.AddListener(NotificationEventType.Text, UpdateLanguage);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(NotificationEventType.Text, UpdateLanguage);
    }

    // Use this for initialization
    void Start () {

        UpdateLanguage();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void UpdateLanguage()
    {
        GetComponent<Text>().text = GM.Instance.GetText(key.ToString());
    }
}
