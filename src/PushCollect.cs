/*
 * Removes this object as a collected item when DoAction finds a suitable overlapping object on the
 * same point, playing a pickup sound and setting Pub.g_key when the object is named Key.
 */
using UnityEngine;

public class PushCollect : MonoBehaviour
{
    // Start is called before the first frame update
    AudioClip clip;
    void Start()
    {
        clip = Resources.Load("Audio/get_item") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void DoAction()
    {
        Collider2D[] colliders;
        colliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(0, 0), 0f);
        foreach (Collider2D c in colliders)
        {
            // The strength rules below are checked only for a different object with the same
            // PushFloat state.
            if (((GetComponent<PushFloat>().enabled == true && c.gameObject.GetComponent<PushFloat>().enabled == true)
                ||
                (GetComponent<PushFloat>().enabled == false && c.gameObject.GetComponent<PushFloat>().enabled == false))
                &&
                gameObject != c.gameObject)
            {
                // A strong piece is collected only by a player.
                if(GetComponent<PushStrong>().enabled==false||
                    (GetComponent<PushWeak>().enabled==false&&
                    c.gameObject.GetComponent<PushPlayer>().enabled==true&&
                    (c.gameObject.GetComponent<PushStrong>().enabled == false||
                    c.gameObject.GetComponent<PushWeak>().enabled == false)))
                {
                    // This passes when this object is not strong, or when it is not weak and the
                    // other is an enabled player that is not both strong and weak; an item that is
                    // both strong and weak is never collected here.
                    AudioManager.Instance.Play(clip);
                    Debug.Log(gameObject.name+"被收集");
                    if (gameObject.name == "Key")
                    {
                        Pub.g_key = true;
                    }
                    
                    Destroy(gameObject);
                }
            }
        }
    }
}
