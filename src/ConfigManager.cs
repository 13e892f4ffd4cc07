/*
 * Loads JSON tables from Resources and passes them to the shared level and text configs held on
 * Pub. LoadAllConfig reads the level table and then calls LoadTextConfig, which picks the text
 * file by the current language.
 */
using UnityEngine;
using SimpleJSON;

public class ConfigManager
{
    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Returns null when the resource is missing, and each config's loadFromJson then logs and
    /// keeps its old entries.
    /// </summary>
    public JSONNode jsonFromFile(string filename)
    {
        JSONNode node = null;
        TextAsset ta = (TextAsset)Resources.Load(filename);
        if (ta == null)
        {
            Debug.Log("find json file faild!");
        }
        else
        {
            node = JSON.Parse(ta.text);
        }
        return node;
    }

    public void LoadAllConfig()
    {
        var levelNode = jsonFromFile("Config/level_config");
        Pub.g_levelConfig.loadFromJson(levelNode);

        LoadTextConfig();
    }

    public void LoadTextConfig()
    {
        // Example: with Pub.g_curLanguage set to "en", this reads Config/text_config_en.
        var textConfigNode = jsonFromFile("Config/text_config_" + Pub.g_curLanguage);
        Pub.g_textConfig.loadFromJson(textConfigNode);
    }

    public void Test()
    {
    }
}
