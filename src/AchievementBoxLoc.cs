/*
 * Keeps one entry's visible achievement slots packed toward the front whenever the Order event is
 * broadcast. Awake finds the three child slots by name and subscribes DoReLoc to Order, and
 * OnDestroy removes the subscription so the handler does not outlive the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class AchievementBoxLoc : MonoBehaviour
{
    GameObject a1, a2, a3;
    Vector3 p1 = new Vector3(0,0,0);
    Vector3 p2 = new Vector3(0.75f, 3.4f, 0);
    Vector3 p3 = new Vector3(1.5f,3.4f*2,0);

    private void OnDestroy()
    {
        EventCenter.RemoveListener(NotificationEventType.Order, DoReLoc);
    }

    private void Awake()
    {

        a1 = this.transform.Find("Achievement1").gameObject;
        a2 = this.transform.Find("Achievement2").gameObject;
        a3 = this.transform.Find("Achievement3").gameObject;

        EventCenter.AddListener(NotificationEventType.Order, DoReLoc);
    }

    /// <summary>
    /// A slot only moves when an earlier slot is hidden, and a3 is moved whether or not it is shown
    /// itself; with a1 and a2 both shown, nothing moves.
    /// </summary>
    public void DoReLoc()
    {
        //如果第一个隐藏，则要排出去
        if (!a1.activeInHierarchy)
        {
            if (a2.activeInHierarchy)
            {
                //如果第二个存在
                a2.transform.localPosition = p1;
                a3.transform.localPosition = p2;
            }
            else
            {
                a3.transform.localPosition = p1;
            }
        }
        else
        {
            //第一个存在，则确认第二个
            if (!a2.activeInHierarchy)
            {
                // Slots one and three are shown but two is hidden, so three moves to the second
                // position, right after slot one.
                a3.transform.localPosition = p2;
            }
        }
        
    }
}
