/*
 * Lays out this object's children in a row 5 units apart at local y 4.75, on Start and on every
 * Order broadcast.
 */
using UnityEngine;

public class OrderScript : MonoBehaviour
{
    //负责lnfo的每五个的确定位置，生成位置的摆放
    public bool Forward = true;

    private void OnDestroy()
    {
        EventCenter.RemoveListener(NotificationEventType.Order, Order);
    }

    private void Awake()
    {
        EventCenter.AddListener(NotificationEventType.Order, Order);
    }

    private void Start()
    {
        Order();
    }

    private void Order()
    {
        //至少也有个70
        foreach(Transform child in this.transform)
        {
            if (Forward)
            {
                // Forward runs left to right from x 1, and the other direction runs right to left
                // from 71. For example, sibling index 2 gives x 11 forward or 61 backward.
                child.localPosition = new Vector2(1 + child.GetSiblingIndex() * 5, 4.75f);
            }
            else
            {
                child.localPosition = new Vector2(71 - (child.GetSiblingIndex() * 5), 4.75f);
            }
            
        }
    }
}
