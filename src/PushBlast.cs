/*
 * Destroys this object together with another object on the same point when DoAction runs, showing
 * a boom effect and playing a sound that Start loads from Resources.
 */
using UnityEngine;

public class PushBlast : MonoBehaviour
{

    GameObject effect;
    AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        effect = Resources.Load("Prefabs/Effect/EffectBoom") as GameObject;
        clip = Resources.Load("Audio/boom") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DoAction()
    {
        Collider2D[] colliders;
        // A zero-size box at this position returns every collider that contains the point, this
        // object's own included, which the gameObject check below skips.
        colliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(0, 0), 0f);
        foreach (Collider2D c in colliders)
        {
            // A match needs equal PushFloat states on both objects and neither PushStrong nor
            // PushWeak enabled on the other; every overlapped object must carry all three
            // components.
            if (((GetComponent<PushFloat>().enabled == true && c.gameObject.GetComponent<PushFloat>().enabled == true)
                ||
                (GetComponent<PushFloat>().enabled == false && c.gameObject.GetComponent<PushFloat>().enabled == false))
             &&
            c.gameObject.GetComponent<PushStrong>().enabled == false && c.gameObject.GetComponent<PushWeak>().enabled == false
            && gameObject != c.gameObject)
            {
                Debug.Log("什么bug");
                GM.Instance.ShowObjectEffect(effect, transform,Pub.g_pushEffectScale,0,0,Pub.g_pushEffectTime);
                AudioManager.Instance.Play(clip);
                Destroy(c.gameObject);
                Destroy(gameObject);
            }
        }

    }
}
