/*
 * Wraps one achievement slot, whose child objects are found by name in Awake: a message line,
 * title and content input fields, a picture image and a lock cover. UIAchievement drives its
 * status text through ShowInfo and Info, reads the title, content and PNG bytes to build the mail,
 * and sets the picture from a loaded texture.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就窗口
/// </summary>
public class UIAchievementSlot : MonoBehaviour
{
    // 文本
    Text text;

    // 文本信息
    GameObject textInfo;

    // 标题
    GameObject title;
    // 内容
    GameObject content;
    // 图片
    GameObject pic;
    // 锁定
    GameObject conditionLock;


    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Lookups happen in Awake so the fields are filled before other scripts' Start calls, provided
    /// the slot object is active. A missing child makes .gameObject throw.
    /// </summary>
    private void Awake()
    {
        textInfo = transform.Find("TextInfo").gameObject;
        text= textInfo.transform.Find("Text").GetComponent<Text>();
        title = transform.Find("InputTitle").gameObject;
        content = transform.Find("InputContent").gameObject;
        pic = transform.Find("Pic").Find("Image").gameObject;
        conditionLock = transform.Find("Lock").gameObject;

        

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowInfo(bool show, string audio = null)
    {
        textInfo.SetActive(show);

        // A sound plays only when the message is being shown and an audio resource path is given.
        if(show && audio != null)
        {
            AudioClip clip = (AudioClip)Resources.Load(audio);
            AudioManager.Instance.Play(clip, 1);
        }
    }

    public void Info(TextKey key, InfoColor color = InfoColor.Black)
    {
        // The key is stored on the Localization component as well as translated once through GM.
        text.GetComponent<Localization>().key = key;
        text.text =  GM.Instance.GetText(key.ToString());
        if(color == InfoColor.Red)
        {
            // Red is RGB 173,50,50 and green is 7,143,11. Any InfoColor not listed here leaves the
            // colour unchanged.
            text.color = new Color(173f / 255f, 50f / 255f, 50f / 255f);
        }
        else if(color == InfoColor.Green)
        {
            text.color = new Color(7f / 255f, 143f / 255f, 11f / 255f);
        }
        else if(color == InfoColor.Black)
        {
            text.color = Color.black;
        }


    }

    public string GetTitle()
    {
        return title.GetComponent<InputField>().text;
    }

    public string GetContent()
    {
        return content.GetComponent<InputField>().text;
    }

    /// <summary>
    /// 获取压缩过得 PNG 作为 byte[]
    /// </summary>
    /// <returns></returns>
    public byte[] GetPic()
    {
        // 获取源文件
        var sprite = pic.GetComponent<Image>().sprite;
        // GM.DeCompress receives the sprite's texture before PNG encoding.
        Texture2D t2d = sprite.texture;

        // 压缩
        t2d = GM.Instance.DeCompress(t2d);

        // 编码获得bpng
        return t2d.EncodeToPNG();
    }

    public bool GetDefaultPic()
    {
        // Returns true when the current sprite has a non-empty name; OnSend treats true as the
        // default picture and refuses to send.
        if (pic.GetComponent<Image>().sprite.name != "")
            return true;

        return false;
    }

    public void Lock(bool locked)
    {
        conditionLock.SetActive(locked);
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="texture"></param>
    public void SetTexture(Texture texture)
    {
        Debug.Log("设置图片"+ texture);
        // Converts the texture through GM into a Texture2D and then a Sprite, and replaces the
        // picture's sprite with the result.
        Texture2D texture2D = GM.Instance.TextureToTexture2D(texture);
        Sprite screenshotSprite = GM.Instance.Texture2DToSprite(texture2D);
        pic.GetComponent<Image>().sprite= screenshotSprite;
    }
}
