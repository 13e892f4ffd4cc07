using UnityEngine;

class AchievementData
{
    public string steamID;
    public string name;
    /// <summary>
    /// Fixed three slots, created up front so they are never null after construction.
    /// </summary>
    public AchievementOne achievement1 = new AchievementOne();
    public AchievementOne achievement2 = new AchievementOne();
    public AchievementOne achievement3 = new AchievementOne();
}

class AchievementOne
{
    public string title;
    public string content;
    public Vector4 speLoc;
}
