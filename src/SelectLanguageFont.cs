/*
 * Gives a Text the font matching the language name it displays, so each language option is drawn
 * with a font for its script. Start loads the fonts from Resources. FixedUpdate checks the string
 * every physics step and makes any font named JPN bold.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLanguageFont : MonoBehaviour
{
    Text text;
    private Font fontEng;
    private Font fontChn;
    private Font fontRus;
    private Font fontKoe;
    private Font fontJpn;
    void Start()
    {
        text = GetComponent<Text>();

        // English and Chinese load the same asset, and Russian uses the "Other" font.
        fontEng = Resources.Load("Font/ENG_CHN") as Font;
        fontChn = Resources.Load("Font/ENG_CHN") as Font;
        fontRus = Resources.Load("Font/Other") as Font;
        fontKoe = Resources.Load("Font/KOE") as Font;
        fontJpn = Resources.Load("Font/JPN") as Font;
    }

    void FixUpdate()
    {

    }


    /// <summary>
    /// Because this runs every fixed step, text changed at runtime is picked up within one step.
    /// Text matching none of the names keeps its current font.
    /// </summary>
    void FixedUpdate()
    {
        //设置字体
        if (text.text == "English")
        {
            text.font = fontEng;
        }
        else if (text.text == "中文")
        {
            text.font = fontChn;
        }
        else if (text.text == "Pусский")
        {
            text.font = fontRus;
        }
        else if (text.text == "한국어")
        {
            text.font = fontKoe;
        }
        else if (text.text == "日本語")
        {
            text.font = fontJpn;
        }

        // Compares the asset name, so bold also applies to a JPN font assigned in the editor.
        if (text.font.name == "JPN")
            text.fontStyle = FontStyle.Bold;
        else
        {
            text.fontStyle = FontStyle.Normal;
        }
    }
}
