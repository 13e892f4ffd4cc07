/*
 * Plain record of five strings: ID, name, title, content and index.
 */
using LitJson;
using UnityEngine;

public class TextData
{
    public string steamID;
    public string name;
    public string title;
    public string content;
    public string index;
}
