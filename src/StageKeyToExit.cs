/*
 * A serializable data holder that groups objects, an exit transform and special trigger objects.
 */
using UnityEngine;

[System.Serializable]
public class StageKeyToExit
{
    public GameObject[] objs;

    //状态查询
    public Transform locExit;


    //payTheFrog专属的，可能这里需要一个可抽象的。
    public GameObject[] arraySpecTrigger;
}
