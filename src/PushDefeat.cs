/*
 * Destroys an ordinary player standing on the same point when DoAction runs, showing a crash
 * effect and playing the punch sound.
 */
using UnityEngine;

public class PushDefeat : MonoBehaviour
{

    GameObject effect;
    AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        effect = Resources.Load("Prefabs/Effect/EffectCrash") as GameObject;
        clip = Resources.Load("Audio/punchFly") as AudioClip;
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
            // The victim needs an enabled PushPlayer, neither PushStrong nor PushWeak, and the
            // same PushFloat state; there is no gameObject check, so this object matches its own
            // collider if it meets these rules itself.
            if (((GetComponent<PushFloat>().enabled == true && c.gameObject.GetComponent<PushFloat>().enabled == true)
                ||
                (GetComponent<PushFloat>().enabled == false && c.gameObject.GetComponent<PushFloat>().enabled == false))
             &&
            c.gameObject.GetComponent<PushStrong>().enabled == false && c.gameObject.GetComponent<PushWeak>().enabled == false
            && c.gameObject.GetComponent<PushPlayer>().enabled == true)
            {
                GM.Instance.ShowObjectEffect(effect, transform, Pub.g_pushEffectScale, 0, 0, Pub.g_pushEffectTime);
                AudioManager.Instance.Play(clip);
                Destroy(c.gameObject);
            }
        }

    }
}
