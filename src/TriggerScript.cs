/*
 * Starts the non-auto MoveObject components on arrayObjects while an object tagged triggerTag
 * stays in this 2D trigger. triggerStop restores the local position and rotation saved in Start
 * and stops them. Without canRepeat, one start latches acting until triggerStop. With canRepeat,
 * each start opens a repeatCd cooldown, forever when repeatCount is -1 or until the count runs
 * out. A nonzero stayTime makes the object stay that long first.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerScript : MonoBehaviour
{
    public string triggerTag = "Player";
    public GameObject[] arrayObjects;

    /// <summary>
    /// Matched to arrayObjects by index; triggerStop reads entry i for object i.
    /// </summary>
    List<Vector3> listStartPos = new List<Vector3>();
    List<Quaternion> listStartRotation = new List<Quaternion>();

    /// <summary>
    /// While set, triggerStart does nothing; only triggerStop clears it.
    /// </summary>
    bool acting;
    public bool canRepeat;
    public float repeatCd;
    public int repeatCount;
    public float stayTime;
    int currentRepeatCount;
    float curStayTime;
    bool inCd;
    public bool liveOnly;
    // Use this for initialization
    void Start()
    {
        foreach(GameObject go in arrayObjects)
        {
            try
            {
                listStartPos.Add(go.transform.localPosition);
                listStartRotation.Add(go.transform.localRotation);
            }
            catch
            {
                Debug.LogError("出问题了" + go);
            }
            
        }

        // A working copy, so the inspector's repeatCount stays unchanged.
        currentRepeatCount = repeatCount;
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Does nothing unless acting is set. In repeat modes acting stays false until the count runs
    /// out, so a stop has no effect before then.
    /// </summary>
    public void triggerStop()
    {
        if (!acting)
            return;
        
        for (int i = 0; i < arrayObjects.Length; i++)
        {
            if (arrayObjects[i].gameObject.GetComponent<MoveObject>() && !arrayObjects[i].gameObject.GetComponent<MoveObject>().auto)
            {
                arrayObjects[i].transform.localPosition = listStartPos[i];
                arrayObjects[i].transform.localRotation = listStartRotation[i];
                arrayObjects[i].gameObject.GetComponent<MoveObject>().ActionStop();
            }
            
        }
        acting = false;
    }

    /// <summary>
    /// With canRepeat and repeatCount 2, the first start lowers the count to 1 and the second to 0,
    /// each followed by a cooldown. The third start sets acting, so three starts run in total.
    /// </summary>
    public void triggerStart()
    {
        if (inCd)
            return;
        if (acting)
            return;
    
        foreach (GameObject go in arrayObjects)
        {
            if (go.gameObject.GetComponent<MoveObject>() && !go.gameObject.GetComponent<MoveObject>().auto)
            {
                go.gameObject.GetComponent<MoveObject>().ActionStart();
            }
                
        }

        if (!canRepeat)
        {
            acting = true;
            return;
        }

        // -1 is never decremented, so starts keep coming, each separated by repeatCd.
        if (currentRepeatCount == -1)
        {
            //repeat
            inCd = true;
            Invoke("TriggerEnable", repeatCd);
            return;
        }

        if (currentRepeatCount > 0)
        {
            //repeat
            currentRepeatCount--;
            inCd = true;
            Invoke("TriggerEnable", repeatCd);
            return;
        }

        acting = true;
    }

    void TriggerEnable()
    {
        inCd = false;
    }

    public bool getCanRepeat()
    {
        return canRepeat;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == triggerTag)
        {
            // liveOnly is checked only when the tag is "Player".
            if(liveOnly&& triggerTag=="Player")
            {
                if (collision.gameObject.GetComponent<Player>().IsDead)
                    return;
            }

            if (stayTime == 0)
            {
                triggerStart();
            }
            else
            {
                // Stay time is reset only on exit, not after firing, so once it is reached every
                // stay callback calls triggerStart. inCd or acting then holds off the repeats.
                curStayTime += Time.deltaTime;
                if (curStayTime >= stayTime)
                    triggerStart();
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == triggerTag)
        {
            curStayTime = 0;
        }
    }
}
