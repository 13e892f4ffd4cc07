/*
 * A kill-zone trigger that plays a crash effect and an optional sound on what enters it, then
 * kills the player or destroys other objects. With allowOthers false only the player is affected.
 * With it true, anything not tagged as ground is affected, except the objects in arrayNoKill. The
 * effect goes through GM as a UI or object effect depending on type, scaled by the entrant's
 * EffectScale when it has one.
 */
using UnityEngine;
using DG.Tweening;

public class KillWithEffect : MonoBehaviour
{

    public EffectType type;
    public float scale = 1f;
    public float lastTime = 1f;

    public GameObject profebCrash;
    public GameObject[] arrayNoKill;
    public int offSetX;
    public int offSetY;
    public bool allowOthers;

    public bool playAudio;
    public AudioClip clip;

    void Start()
    {

    }

    void Update()
    {

    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Unity still sends trigger messages to a disabled script, so this check is what switches
        // the zone off.
        if (!enabled)
            return;

        // 不能杀的特判
        foreach (var item in arrayNoKill)
        {
            // An exempt object ends the handling at once, with no effect, sound or kill.
            if (item.gameObject == collision.gameObject)
                return;
        }

        float effect_scale;
        // An EffectScale on the entrant overrides scale. For example, a Value of 2 gives a doubled
        // effect even when scale is 1.
        if(collision.gameObject.GetComponent<EffectScale>())
        {
            effect_scale = collision.gameObject.GetComponent<EffectScale>().Value;
        }
        else
        {
            effect_scale = scale;
        }



        if (allowOthers)
        {
            if (collision.tag != Pub.STRING_TAG_GROUND)
            {
                // NormalBullet objects get no effect or sound, but they are still destroyed below.
                if (collision.gameObject.GetComponent<NormalBullet>() == null)
                {
                    if (profebCrash)
                    {
                        if (type == EffectType.UIEffect)
                        {
                            GM.Instance.ShowUIEffect(profebCrash, collision.transform, effect_scale, offSetX, offSetY, lastTime);
                        }
                        else
                        {
                            GM.Instance.PlayObjectEffectWithCheck(profebCrash, collision.gameObject, effect_scale, offSetX, offSetY, lastTime);
                        }
                    }

                    if(playAudio)
                        if(clip)
                            AudioManager.Instance.Play(clip);
                }

                if (collision.tag == Pub.STRING_TAG_PLAYER)
                {
                    // If this object has PunchFly or PunchFlyDirection, the player is left alone
                    // here. Otherwise Dead runs once, and the player object is deactivated even if
                    // it was already dead.
                    if (GetComponent<PunchFly>() == null && GetComponent<PunchFlyDirection>() == null)
                    {
                        if(!collision.gameObject.GetComponent<Player>().IsDead)
                            collision.gameObject.GetComponent<Player>().Dead();
                        collision.gameObject.SetActive(false);
                    }

                }
                else
                {
                    // A child tagged as the player is unparented first, so destroying the entrant
                    // does not take the player with it. Only the first such child is detached.
                    foreach (var item in collision.transform)
                    {
                        if(((Transform)item).tag == Pub.STRING_TAG_PLAYER)
                        {
                            ((Transform)item).parent = null;
                            break;
                        }
                    }

                    Destroy(collision.gameObject);
                }
            }
        }
        else
        {
            if (collision.tag == Pub.STRING_TAG_PLAYER)
            {
                // Here the sound goes through GM.PlayAudio with the player as its object, unlike
                // the AudioManager call in the allowOthers branch.
                if (playAudio)
                    if (clip)
                        GM.Instance.PlayAudio(clip, collision.gameObject);

                if (profebCrash)
                {
                    if (type == EffectType.UIEffect)
                    {
                        GM.Instance.ShowUIEffect(profebCrash, collision.transform, effect_scale, offSetX, offSetY, lastTime);
                    }
                    else
                    {
                        GM.Instance.PlayObjectEffectWithCheck(profebCrash, collision.gameObject, effect_scale, offSetX, offSetY, lastTime);
                    }
                }

                // As in the allowOthers branch, either punch component handles the hit.
                if (GetComponent<PunchFly>() == null && GetComponent<PunchFlyDirection>() == null)
                {
                    if (!collision.gameObject.GetComponent<Player>().IsDead)
                        collision.gameObject.GetComponent<Player>().Dead();

                    collision.gameObject.SetActive(false);
                }
            }
        }

    }
}
