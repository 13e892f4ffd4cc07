/*
 * Handles a bullet's hits, with results set by who fired it (isPlayers) and its power level. Start
 * tags the bullet, sets a timed self-destroy and loads the hit sounds and effect prefabs.
 * OnTriggerEnter2D then decides, by the other collider's tag and components, whether the target,
 * the bullet or both are destroyed, and shows effects through GM and AudioManager.
 */
using UnityEngine;

public class NormalBullet : MonoBehaviour
{
    public float time = 10;

    public bool isPlayers;

    public BulletPower power;

    private AudioClip funnyClip, heavyClip, otherClip;
    private GameObject otherEffect, heavyEffect;

    // Start is called before the first frame update
    private void Start()
    {
        // The tag marks the bullet's side so other code can tell player shots from enemy shots.
        if (isPlayers)
            gameObject.tag = Pub.STRING_TAG_DEFAULT;
        else
            gameObject.tag = Pub.STRING_TAG_ENEMY;
        // The bullet removes itself after time seconds even if it never hits anything.
        Destroy(gameObject, time);

        funnyClip = (AudioClip)Resources.Load("Audio/light_hit");
        heavyClip = (AudioClip)Resources.Load("Audio/boom");
        otherClip = (AudioClip)Resources.Load("Audio/punchFly");

        otherEffect = (GameObject)Resources.Load("Prefabs/Effect/ImageCrash");
        heavyEffect = (GameObject)Resources.Load("Prefabs/Effect/ImageBoom");
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetFace(bool isRight)
    {
        // Flips only when facing left and a SpriteRenderer exists.
        if (!isRight && GetComponent<SpriteRenderer>()) GetComponent<SpriteRenderer>().flipX = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isPlayers)
        {
            // A boss only loses 50 health. It is never destroyed outright, whatever the power
            // level.
            if (collision.gameObject.GetComponent<OppsiteBoss>())
            {
                collision.gameObject.GetComponent<OppsiteBoss>().Hurt(50);
                AudioManager.Instance.Play(funnyClip, 0.5f, false);
                Destroy(gameObject);
            }
            else
            {
                if (power == BulletPower.None)
                {
                    // A None bullet stops on anything except the player, location triggers, or
                    // PunchFly objects that allow being punched.
                    if (collision.tag != Pub.STRING_TAG_PLAYER && collision.tag != Pub.STRING_TAG_LOC_TRIGGER &&
                        !(collision.gameObject.GetComponent<PunchFly>() &&
                          collision.gameObject.GetComponent<PunchFly>().allowPunchOther))
                        Destroy(gameObject);
                }
                else if (power == BulletPower.Light)
                {
                    // Light bullets pass through other bullets.
                    if (collision.gameObject.GetComponent<NormalBullet>())
                        return;
                    if (collision.tag == Pub.STRING_TAG_ENEMY)
                    {
                        // Only enemies GM rates as small are destroyed by a Light hit. Larger
                        // enemies just absorb the bullet unless they are punchable PunchFly
                        // objects.
                        if (GM.Instance.IsSmallObject(collision.gameObject))
                        {
                            Destroy(collision.gameObject);
                            Destroy(gameObject);
                            AudioManager.Instance.Play(otherClip, 1f, false);
                            GM.Instance.ShowUIEffect(otherEffect, collision.transform, 1, 0, 0, 0.5f);
                        }
                        else if (!(collision.gameObject.GetComponent<PunchFly>() &&
                                   collision.gameObject.GetComponent<PunchFly>().allowPunchOther))
                        {
                            Destroy(gameObject);
                        }
                    }
                    else
                    {
                        // Besides the None exceptions, Light bullets also pass tags marked to be
                        // ignored by bullets.
                        if (collision.tag != Pub.STRING_TAG_PLAYER && collision.tag != Pub.STRING_TAG_LOC_TRIGGER &&
                          collision.tag != Pub.STRING_TAG_BULLET_IGNORE && !(collision.gameObject.GetComponent<PunchFly>() &&
                          collision.gameObject.GetComponent<PunchFly>().allowPunchOther))
                            Destroy(gameObject);
                    }
                }
                else if (power == BulletPower.Normal)
                {
                    // A Normal bullet destroys any enemy it touches, with no size check.
                    if (collision.tag == Pub.STRING_TAG_ENEMY)
                    {
                        Destroy(collision.gameObject);
                        Destroy(gameObject);
                    }
                    else
                    {
                        if (collision.tag != Pub.STRING_TAG_PLAYER && collision.tag != Pub.STRING_TAG_LOC_TRIGGER)
                            Destroy(gameObject);
                    }
                }
                else if (power == BulletPower.Heavy)
                {
                    // Heavy bullets are stopped only by ground.
                    if (collision.tag == Pub.STRING_TAG_GROUND)
                        Destroy(gameObject);
                    else
                    {
                        // Anything else that is not the player, a location trigger or a bullet is
                        // destroyed, whatever its tag.
                        if (collision.tag != Pub.STRING_TAG_PLAYER && collision.tag != Pub.STRING_TAG_LOC_TRIGGER &&
                            !collision.gameObject.GetComponent<NormalBullet>())
                        {
                            Destroy(collision.gameObject);
                            Destroy(gameObject);
                            AudioManager.Instance.Play(heavyClip, 1f, false);
                            var scale = 1f;
                            // An EffectScale on the target sizes the blast, with a default of 1.
                            if (collision.gameObject.GetComponent<EffectScale>())
                                scale = collision.gameObject.GetComponent<EffectScale>().Value;
                            GM.Instance.ShowUIEffect(heavyEffect, collision.transform, scale, 0, 0, 0.5f);
                            Debug.Log("炸毁了" + collision.name);
                        }
                    }
                }
            }
        }
        else
        {
            // Enemy bullets react only at Light power. Other powers never hit anything and last
            // until their timer runs out.
            if (power == BulletPower.Light)
            {
                if (collision.tag == Pub.STRING_TAG_PLAYER)
                {
                    // Dead is called before the player is hidden, and the effect is placed at the
                    // player's transform.
                    collision.GetComponent<Player>().Dead();
                    collision.gameObject.SetActive(false);
                    AudioManager.Instance.Play(otherClip, 1f, false);
                    GM.Instance.ShowUIEffect(otherEffect, collision.transform, 1, 0, 0, 1);
                    Destroy(gameObject);
                }
                else
                {
                    if (collision.tag == Pub.STRING_TAG_GROUND)
                        Destroy(gameObject);
                }
            }
        }
    }
}
