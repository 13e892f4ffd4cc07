/*
 * Holds level entries read from a JSON table and indexed by their key, each with a scene and a
 * next-level string.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class LevelConfig
{
    private Hashtable hash = new Hashtable();
    /// <summary>
    /// When data is null, the method logs and leaves the table as it was.
    /// </summary>
    public void loadFromJson(JSONNode data)
    {
        if (data == null)
        {
            Debug.Log("read faild");
            return;
        }

        foreach (KeyValuePair<string, JSONNode> keyValue in data)
        {
            // The cast takes the value node of the pair, which is one level object.
            JSONNode item = (JSONNode)keyValue;

            LevelItem levelItem = new LevelItem();
            levelItem.Key = item["key"];
            levelItem.Scene = item["scene"];
            levelItem.NextLevel = item["nextLevel"];

            // A repeated key replaces the entry before it, so loading the table again refreshes it.
            hash[levelItem.Key] = levelItem;
        }
    }

    public LevelItem GetItem(string key)
    {
        // Returns null for a key that is not in the table.
        return (LevelItem)hash[key];
    }
}

public class LevelItem
{
    private string key = "";
    private string scene = "";
    private string nextLevel = "";

    public string Key
    {
        set { key = value; }
        get { return key; }
    }


    public string NextLevel
    {
        set { nextLevel = value; }
        get { return nextLevel; }
    }

    public string Scene
    {
        set { scene = value; }
        get { return scene; }
    }

}
