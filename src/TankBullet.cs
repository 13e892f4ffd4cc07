/*
 * A projectile that reacts to trigger contacts by matching the other object's GameObject name,
 * removing itself, its target or both, and reporting results to the TankGlobal found on the object
 * named "Global". The shooters (TankPlayer, TankEnemy, TankEnemyLast) create it, set isPlayers,
 * call setDirection and set its Rigidbody2D velocity themselves. isPlayers decides whether it hits
 * enemies or the player. isDestroy lets it survive most hits and pass on. isHeavy lets it break
 * objects named Stone.
 */
using UnityEngine;

public class TankBullet : MonoBehaviour
{
    private Vector2 direction;

    public bool isPlayers = true;

    public bool isHeavy = false;
    public bool isDestroy = false;

    private GameObject effect;
        private AudioClip clip;

        private AudioClip clipSpecial;

        private AudioClip clipLast;
    // Start is called before the first frame update
    void Start()
    {
        // Lifetime cap: the bullet is removed after 19 seconds even if it never touches anything.
        Destroy(gameObject, 19);

            effect = (GameObject)Resources.Load("Prefabs/Effect/EffectBoom");
            clip = (AudioClip)Resources.Load("Audio/boom");
            clipSpecial = (AudioClip)Resources.Load("Audio/punchFly");
            clipLast = (AudioClip)Resources.Load("Audio/boss_hit");
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Only orients the sprite and never moves it, because callers set the velocity. Horizontal
    /// directions keep zero rotation and use flipX, while down and up rotate -90 and 90 degrees
    /// about Z. Any vector that is not exactly one of the four unit axes leaves the transform as it
    /// was.
    /// </summary>
    public void setDirection(Vector2 direction)
    {
        if (direction == Vector2.right)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else if (direction == Vector2.left)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (direction == Vector2.down)
        {
            transform.rotation = Quaternion.Euler(0, 0, -90);
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else if (direction == Vector2.up)
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
            GetComponent<SpriteRenderer>().flipX = false;
        }
    }

    /// <summary>
    /// The checks are separate ifs, not else-ifs, and Unity's Destroy takes effect at the end of
    /// the frame. So code after Destroy(this.gameObject) still runs, which is why kill reports and
    /// sounds follow it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Every shot is named "Bullet", so when two bullets meet, each one that is not piercing
        // removes itself.
        if (collision.name == "Bullet" && !isDestroy)
        {
            Destroy(this.gameObject);
        }
        if (collision.name == "Stone")
        {
            // Only heavy bullets break Stone, while any bullet breaks Wall below.
            if (isHeavy)
            {
                Destroy(collision.gameObject);
            }
            if (!isDestroy)
            {
                Destroy(this.gameObject);
            }
        }
        if (collision.name == "Wall")
        {
            Destroy(collision.gameObject);
            if (!isDestroy)
            {
                Destroy(this.gameObject);
            }
        }
        // Leaving the play area removes even a piercing bullet.
        if (collision.name == "Boundry")
        {
            Destroy(this.gameObject);
        }
        // This branch sits outside the isPlayers test, so a bullet from either side that reaches
        // Finish destroys it and triggers TankGlobal.KillFinish, which schedules defeat.
        if (collision.name == "Finish")
        {
            if (!isDestroy)
            {
                Destroy(this.gameObject);
            }

            Destroy(collision.gameObject);

                GameObject.Find("Global").GetComponent<TankGlobal>().KillFinish();

                playEffectAndClip(collision.gameObject, 0.7f);
        }

        // Player bullets damage only the enemy kinds listed here. Enemy bullets damage only the
        // object named "Player".
        if (isPlayers)
        {
            if (collision.name == "Enemy")
            {
                Destroy(collision.gameObject);
                if (!isDestroy)
                {
                    Destroy(this.gameObject);
                }

                    GameObject.Find("Global").GetComponent<TankGlobal>().KillEnemy();

                    playEffectAndClip(collision.gameObject, 0.7f);
            }
            else if (collision.name == "EnemySmall")
            {
                    // TankGlobal.KillEnemySmall destroys the icon and counts a kill, so it is not
                    // destroyed here.
                    GameObject.Find("Global").GetComponent<TankGlobal>().KillEnemySmall(collision.gameObject);

                    AudioManager.Instance.Play(clipSpecial, 1, false);

                    if (!isDestroy)
                    {
                        Destroy(this.gameObject);
                    }
                }
            else if(collision.name == "Time") {

                    if(!isDestroy) Destroy(this.gameObject);

                    // TankGlobal.AttackTime takes 3 seconds off the timer.
                    GameObject.Find("Global").GetComponent<TankGlobal>().AttackTime();

                    AudioManager.Instance.Play(clipSpecial, 1, false);
                }
            else if(collision.name == "EnemyLast") {

                    // The boss has no health here and only reacts through Attacked. The bullet is
                    // removed even when isDestroy is set.
                    collision.gameObject.GetComponent<TankEnemyLast>().Attacked();

                    AudioManager.Instance.Play(clipLast, 1, false);
                    Destroy(this.gameObject);
                }
        }
        else
        {
            if(collision.name == "Player")
            {
                    if (!isDestroy)
                {
                    Destroy(this.gameObject);
                }

                    // The player is looked up by name rather than taken from collision.
                    GameObject.Find("Player").GetComponent<TankPlayer>().Dead();

                    playEffectAndClip(collision.gameObject, 0.7f);
                }
        }
    }

    /// <summary>
    /// Shows the loaded explosion effect at obj's transform with the given scale, then plays the
    /// boom clip.
    /// </summary>
    private void playEffectAndClip(GameObject obj, float scale) {

            GM.Instance.ShowObjectEffect(effect, obj.transform, scale);

            AudioManager.Instance.Play(clip, 1, false);

        }
}
