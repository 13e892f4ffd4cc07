/*
 * In Awake, finds the three achievement slots and, for each one active in the hierarchy, passes
 * steamId and the slot's sibling index as a string to its AchievementBox.UseText.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using UnityEngine.SceneManagement;
using DG.Tweening;

//必须放在层级合了的成就下
public class AchievementConvenience : MonoBehaviour
{
    GameObject box1, box2, box3;

    public string steamId;

    private void Awake()
    {
        box1 = this.transform.Find("Achievement1").gameObject;
        box2 = this.transform.Find("Achievement2").gameObject;
        box3 = this.transform.Find("Achievement3").gameObject;
        Transform t1 = box1.transform.Find("AchievementBox");
        Transform t2 = box2.transform.Find("AchievementBox");
        Transform t3 = box3.transform.Find("AchievementBox");

        //存在的情况下
        if (box1.activeInHierarchy)
        {
            // The text comes from the sibling index, not the slot name; for example, a slot that
            // is the second child passes "1". Slots hidden after Awake are not revisited.
            t1.GetComponent<AchievementBox>().UseText(this.steamId, box1.transform.GetSiblingIndex().ToString());
        }
        if (box2.activeInHierarchy)
        {
            t2.GetComponent<AchievementBox>().UseText(this.steamId, box2.transform.GetSiblingIndex().ToString());
        }
        if (box3.activeInHierarchy)
        {
            t3.GetComponent<AchievementBox>().UseText(this.steamId, box3.transform.GetSiblingIndex().ToString());
        }
    }
}
