using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class TextConfig
{
    private Hashtable hash = new Hashtable();
    /// <summary>
    /// Entries are indexed by their "key" field; a repeated key replaces the entry before it.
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
            JSONNode item = (JSONNode)keyValue;

            TextItem textItem = new TextItem();
            textItem.Key = item["key"];
            textItem.Text = item["text"];
            hash[textItem.Key] = textItem;
        }
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public TextItem GetItem(string key)
    {
        return (TextItem)hash[key];
    }

    /// <summary>
    /// Empties the table, so that keys missing from the next language are not left behind.
    /// </summary>
    public void ClearHash()
    {
        hash.Clear();
    }
}

public class TextItem
{
    private string key = "";
    private string text = "";

    public string Key
    {
        set { key = value; }
        get { return key; }
    }


    public string Text
    {
        set { text = value; }
        get { return text; }
    }

}
