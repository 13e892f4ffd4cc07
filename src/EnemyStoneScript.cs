using UnityEngine;

/// <summary>
/// Runs a stone that follows the player's x and y each frame until the player enters its trigger.
/// It then starts stone's MoveObject, plays a sound and from then on moves the player to its own
/// position. Its BoxCollider2D is enabled once its z rises above 0. Once z passes 275, it drops the
/// player's sprite to sorting order -100, records itself as KillBy, calls Dead and shows effect.
/// </summary>
public class EnemyStoneScript : MonoBehaviour
{
   
    private GameObject player;
    private bool playerHit;
    private bool colliderEnabled;

    public GameObject stone;
    public GameObject effect;
    private Animator animEffect;

    private AudioClip clip;
    private GameObject hitEffect;
    private bool flagPlay;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player");
        animEffect = effect.GetComponent<Animator>();
        clip = (AudioClip)Resources.Load("Audio/punchFly");
        hitEffect = (GameObject)(Resources.Load("Prefabs/Effect/EffectCrash"));
    }

    // Update is called once per frame
    void Update()
    {
        // The collider is switched on only once, the first frame z exceeds 0.
        if (!colliderEnabled&&transform.position.z > 0)
        {
            colliderEnabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
        }
        // Nothing below runs while the player is missing or IsDead is true.
        if (player == null || player.GetComponent<Player>().IsDead)
        {
            return;
        }

        if (playerHit)
        {
            player.transform.position = transform.position;
        }
        else
        {
            // Only x and y are copied from the player; the stone keeps its own z.
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
        }

        if (transform.position.z > 275)
        {
            player.transform.Find("Sprite").GetComponent<SpriteRenderer>().sortingOrder = -100;
            player.GetComponent<Player>().KillBy = gameObject;
            player.GetComponent<Player>().Dead();
            effect.SetActive(true);
        }

    }

    private void ResetTime()
    {
        Time.timeScale = 1;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // playerHit limits the start and sound to the first player contact.
        if (collision.tag == Pub.STRING_TAG_PLAYER&&!playerHit)
        {
            
            stone.GetComponent<MoveObject>().ActionStart();
            AudioManager.Instance.Play(clip);
            playerHit = true;
           
        }
    }
}
