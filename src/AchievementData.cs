/*
 * Plain data holders: an ID string and name, plus three Achievement entries, each with a title,
 * content, Vector4 and a canDo flag.
 */
using UnityEngine;

public class AchievementData
{
    public string steamID = "NULL";
    public string name;
    public Achievement achievement1 = new Achievement();
    public Achievement achievement2 = new Achievement();
    public Achievement achievement3 = new Achievement();
}

public class AchievementOne
{
    public string title;
    public string content;
    public Vector4 speLoc;
}

public class Achievement : AchievementOne
{
    public bool canDo = false;
}
