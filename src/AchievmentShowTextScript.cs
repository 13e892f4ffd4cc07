/*
 * Holds two Text references and copies a title and a content string into them through SetText;
 * Awake and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievmentShowTextScript : MonoBehaviour
{
    public Text textTitle;
    public Text textContent;

    
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetText(string title, string content)
    {
        textTitle.text = title;
        textContent.text = content;
    }
}
