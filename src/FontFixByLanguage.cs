/*
 * Sets a UI Text's font size and line spacing from per-language inspector values. Awake caches the
 * Text and its starting line spacing and registers UpdateLanguage for NotificationEventType.Text
 * on EventCenter; OnDestroy removes that listener. Start applies the language already in
 * Pub.g_curLanguage, and each later event applies it again.
 */
using UnityEngine;
using UnityEngine.UI;

//修改语言后字体大小UI调整

public class FontFixByLanguage : MonoBehaviour {
	
	/// <summary>
	/// A size of zero leaves the Text untouched for that language; the same holds for the other
	/// size fields.
	/// </summary>
	public int japanese;//大小
	/// <summary>
	/// A spacing of zero restores the spacing captured in Awake rather than setting zero.
	/// </summary>
	public float japaneseLine;//行之间的距离
	public int chinese;
	public float chineseLine;
	public int english;
	public float englishLine;
	public int korean;
	public float koreanLine;
	public int russion;
	public float russionLine;

	float originalLine;

	Text text;

	void Awake()
	{
		EventCenter.AddListener (NotificationEventType.Text, UpdateLanguage);

		text = GetComponent<Text>();
		// Read before any language has been applied, so this is the spacing set on the component
		// itself.
		originalLine = text.lineSpacing;
	}

	void OnDestroy ()
	{
		EventCenter.RemoveListener (NotificationEventType.Text, UpdateLanguage);
	}
	void Start () {
		UpdateLanguage();
	}

	
	public void UpdateLanguage ()
	{
        
		// Setting the Best Fit min and max to the font size pins the size. For example, japanese =
		// 24 sets all three to 24. If no branch matches, because the language is unknown or its
		// size is 0, the Text keeps its current size, which may be the previous language's.
		if (Pub.g_curLanguage == "japanese" && japanese != 0)
		{
			text.fontSize = japanese;
			text.resizeTextMinSize = japanese;
			text.resizeTextMaxSize = japanese;
			if (japaneseLine != 0)
				text.lineSpacing = japaneseLine;
			else
				text.lineSpacing = originalLine;
		}
		else if (Pub.g_curLanguage == "schinese" && chinese != 0)
		{
			text.fontSize = chinese;
			text.resizeTextMinSize = chinese;
			text.resizeTextMaxSize = chinese;
			if (chineseLine != 0)
				text.lineSpacing = chineseLine;
			else
				text.lineSpacing = originalLine;
		}
		else if (Pub.g_curLanguage == "english" && english != 0)
		{
			text.fontSize = english;
			text.resizeTextMinSize = english;
			text.resizeTextMaxSize = english;
			if (englishLine != 0) 
				text.lineSpacing = englishLine;
			else
				text.lineSpacing = originalLine;
		}
		else if (Pub.g_curLanguage == "koreana" && korean != 0)
		{
			text.fontSize = korean;
			text.resizeTextMinSize = korean;
			text.resizeTextMaxSize = korean;
			if (koreanLine != 0)
				text.lineSpacing = koreanLine;
			else
				text.lineSpacing = originalLine;
		}
		else if (Pub.g_curLanguage == "russian" && russion != 0)
		{
			text.fontSize = russion;
			text.resizeTextMinSize = russion;
			text.resizeTextMaxSize = russion;
			if (russionLine != 0)
				text.lineSpacing = russionLine;
			else
				text.lineSpacing = originalLine;
		}
	}
}
