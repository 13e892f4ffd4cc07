/*
 * Picks the font of a UI Text from Pub.g_curLanguage and applies it again whenever
 * NotificationEventType.Text is sent. Awake caches the Text, loads any font left unassigned from
 * Resources, records the starting y and registers UpdateLanguage; OnDestroy unregisters it. Start
 * applies the font once. An ENG_CHN font raises the element by needFix, and a JPN font is set
 * bold.
 */
using UnityEngine;

public class FontScript : MonoBehaviour
{
    public Font fontCHS;
    public Font fontENG;
    public Font fontJPN;
    public Font fontKOE;
    public Font fontOther;
    private Font font;

    public float needFix = 5; //当使用ENG_CHN字体时，绑定此脚本的物件会向上移动needFix个像素

    private float originalY;

    UnityEngine.UI.Text text;
    private void Awake()
    {
        text = GetComponent<UnityEngine.UI.Text>();
        if (fontCHS == null)
        {
            // Chinese and English share one default resource, so both get the same offset when
            // left unassigned.
            fontCHS = (Font)Resources.Load("Font/ENG_CHN");
        }
        if (fontENG == null)
        {
            fontENG = (Font)Resources.Load("Font/ENG_CHN");
        }
        if (fontJPN == null)
        {
            fontJPN = (Font)Resources.Load("Font/JPN");
        }
        if (fontKOE == null)
        {
            fontKOE = (Font)Resources.Load("Font/KOE");
        }
        if (fontOther == null)
        {
            fontOther = (Font)Resources.Load("Font/Other");
        }

        // Taken once so the offset never builds up: originalY 10 and needFix 5 give 15 on every
        // call, never 20.
        originalY = GetComponent<RectTransform>().localPosition.y;


        EventCenter.AddListener(NotificationEventType.Text, UpdateLanguage);

    }


    private void OnDestroy()
    {
        EventCenter.RemoveListener(NotificationEventType.Text, UpdateLanguage);

    }

    void Start()
    {
        UpdateLanguage();
    }

    public void UpdateLanguage()
    {
        // Both Chinese variants share fontCHS; any language string not listed here falls to
        // fontOther.
        if (Pub.g_curLanguage == "schinese" || Pub.g_curLanguage == "tchinese")
        {
            font = fontCHS;
        }
        else if (Pub.g_curLanguage == "english")
        {
            font = fontENG;
        }
        else if (Pub.g_curLanguage == "japanese")
        {
            font = fontJPN;
        }
        else if (Pub.g_curLanguage == "koreana")
        {
            font = fontKOE;
        }
        else
        {
            font = fontOther;
        }

        // A needFix of 0 leaves the position alone entirely, even when switching away from
        // ENG_CHN.
        if (needFix != 0)
        {
            // Compared by asset name, so a font assigned in the inspector under another name gets
            // no offset.
            if (font.name == "ENG_CHN")
            {
                if (GetComponent<UnityEngine.UI.Text>())
                {
                    // Assigning a Vector2 to localPosition sets z to 0.
                    GetComponent<RectTransform>().localPosition = new Vector2(GetComponent<RectTransform>().localPosition.x, originalY + needFix);
                }
            }
            else
            {
                if (GetComponent<UnityEngine.UI.Text>())
                {
                    GetComponent<RectTransform>().localPosition = new Vector2(GetComponent<RectTransform>().localPosition.x, originalY);
                }
            }
        }

        UnityEngine.UI.Text textComponent = GetComponent<UnityEngine.UI.Text>();
        if(font.name == "JPN")
        {
            textComponent.fontStyle = FontStyle.Bold;
        }
        else
        {
            textComponent.fontStyle = FontStyle.Normal;  
        }
        textComponent.font = font;
    }
}
