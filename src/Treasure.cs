/*
 * A block the player hits from below or above. Each hit spawns the next prefab from arrayPreUp or
 * arrayPreDown at the block, plays a bounce, and pushes the player by that entry's power. Each
 * side keeps its own index. Once both are used up, the block swaps to emptySprite or emptyMaterial
 * and drops its children. In invisible mode the renderers and children stay hidden on the
 * "Invisible" layer until a hit from a side that has entries reveals the block. DOTween can nudge
 * the parent on each hit.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The reward for one hit: a prefab to spawn, which may be null, and the force applied to the
/// player.
/// </summary>
[System.Serializable]
public class TreasureInfo
{
    public GameObject prefeb;
    public int power;
}

public class Treasure : MonoBehaviour
{
    public TreasureInfo[] arrayPreUp;
    public TreasureInfo[] arrayPreDown;
    public string sound;

    /// <summary>
    /// Index of the next entry to hand out on each side; these only ever increase.
    /// </summary>
    int indexUp = 0;    // 数组索引
    int indexDown = 0;

    // 隐藏模式
    public bool invisible = false;
    /// <summary>
    /// Distance the parent moves over 0.1 s on an upward or downward hit; zero skips the move.
    /// </summary>
    public float moveUp = 0f;
    public float moveDown = 0f;

    public Sprite emptySprite;
    public Material emptyMaterial;
    public bool localization;
    public AudioClip clip;

    // Use this for initialization
    void Start ()
    {
        if (invisible)
        {
            gameObject.layer = LayerMask.NameToLayer("Invisible");
            if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().enabled = false;
                foreach (Transform child in gameObject.transform)
                {
                    child.gameObject.SetActive(false);
                }
            }

            if (GetComponent<MeshRenderer>())
            {
                GetComponent<MeshRenderer>().enabled = false;
                foreach (Transform child in gameObject.transform)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
        if (clip == null)
        {
            clip = Resources.Load("Audio/bumb") as AudioClip;
        }
    }

    bool HasLeftCoin()
    {
        if (indexUp >= arrayPreUp.Length && indexDown >= arrayPreDown.Length)   // 两边都没钱的
            return false;

        return true;
    }
    /// <summary>
    /// A reused one-element buffer so GetContacts does not allocate; only the first contact decides
    /// the hit direction.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.contacts.Length == 0)
            return;

        System.Array.Clear(contacts, 0, contacts.Length);
        collision.GetContacts(contacts);


        // The upward test runs first, so a contact matching both directions takes this branch.
        if (collision.collider.tag == Pub.STRING_TAG_PLAYER && GM.Instance.CollideInDerection(contacts[0], Vector2.up))
        {
            // Returns before the reveal, so an invisible block with no upward entries stays hidden
            // when hit from this side.
            if (arrayPreUp.Length == 0)
                return;

            if (invisible)
            {
                // The reveal puts the block on the Default layer and drops its effector, so the
                // collider stops using it.
                gameObject.layer = LayerMask.NameToLayer("Default");
                Destroy(gameObject.GetComponent<PlatformEffector2D>());
                gameObject.GetComponent<Collider2D>().usedByEffector = false;
                if (GetComponent<SpriteRenderer>())
                {
                    GetComponent<SpriteRenderer>().enabled = true;
                    foreach (Transform child in gameObject.transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                if (GetComponent<MeshRenderer>())
                {
                    GetComponent<MeshRenderer>().enabled = true;
                    foreach (Transform child in gameObject.transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }
            // Reached when this side is spent but the other side still has entries. The block is
            // revealed, but nothing is spawned or pushed.
            if (indexUp >= arrayPreUp.Length)
            {
                Debug.Log("没了 播放没了的声音？");
                return;
            }
            if (arrayPreUp[indexUp].prefeb != null)
            {
                Instantiate(arrayPreUp[indexUp].prefeb, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
            }


            GM.Instance.DoBouncyAnim(transform, Vector2.up,clip,1f);
            if (moveUp != 0f)
                transform.parent.DOBlendableLocalMoveBy(new Vector3(0, moveUp, 0), 0.1f);
            // Pushes the player down with the entry's power as a force on its Rigidbody2D.
            collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.down * arrayPreUp[indexUp].power);


            indexUp++;

            // Emptiness is checked only at the moment this side runs out. For example, with 2 up
            // and 1 down entries, the second up hit leaves indexDown at 0, so the block stays
            // full. The later down hit makes indexDown 1, HasLeftCoin returns false, and the block
            // swaps.
            if (indexUp == arrayPreUp.Length)
            {
                Debug.Log("没了判断下总和还有没有"+HasLeftCoin().ToString());
                if (HasLeftCoin() == false)
                {
                    // The sprite is preferred over the material; with localization, a
                    // LocalizationSprite using folder "Block" is added.
                    if (GetComponent<SpriteRenderer>() && emptySprite)
                    {
                        GetComponent<SpriteRenderer>().sprite = emptySprite;
                        GM.Instance.RemoveAllChildren(this.gameObject);
                        if( localization)
                         gameObject.AddComponent<LocalizationSprite>().folder = "Block";
                    }
                    else if (GetComponent<MeshRenderer>() && emptyMaterial)
                    {
                        GetComponent<MeshRenderer>().material = emptyMaterial;
                        
                        GM.Instance.RemoveAllChildren(this.gameObject);
                    }
                }
            }
        }
        else if (collision.collider.tag == Pub.STRING_TAG_PLAYER && GM.Instance.CollideInDerection(contacts[0], Vector2.down))
        {
            if (arrayPreDown.Length == 0)
                return;

            if (invisible)
            {
                gameObject.layer = LayerMask.NameToLayer("Default");
                Destroy(gameObject.GetComponent<PlatformEffector2D>());
                gameObject.GetComponent<Collider2D>().usedByEffector = false;
                if (GetComponent<SpriteRenderer>())
                {
                    GetComponent<SpriteRenderer>().enabled = true;
                    foreach (Transform child in gameObject.transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                if (GetComponent<MeshRenderer>())
                {
                    GetComponent<MeshRenderer>().enabled = true;
                    foreach (Transform child in gameObject.transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }

            if (indexDown >= arrayPreDown.Length)
            {
                return;
            }
            if (arrayPreDown[indexDown].prefeb != null)
            {
                Instantiate(arrayPreDown[indexDown].prefeb, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
            }
        
            GM.Instance.DoBouncyAnim(transform, Vector2.down, clip,1f);
            if (moveDown != 0f)
                transform.parent.DOBlendableLocalMoveBy(new Vector3(0, -moveDown, 0), 0.1f);

            // A player already locked still uses up the entry but gets no push. Otherwise the
            // player is pushed up and locked, so one contact gives at most one upward push until
            // OnCollisionExit2D unlocks it.
            if (collision.collider.GetComponent<Player>().IsLock)
                indexDown++;
            else
            {
                collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.up * arrayPreDown[indexDown].power);
                indexDown++;
                collision.collider.GetComponent<Player>().IsLock = true;
            }
            if (indexDown == arrayPreDown.Length)
            {
                Debug.Log("没了判断下总和还有没有" + HasLeftCoin().ToString());
                if (HasLeftCoin() == false)
                {
                    if (GetComponent<SpriteRenderer>() && emptySprite)
                    {
                        GetComponent<SpriteRenderer>().sprite = emptySprite;
                        GM.Instance.RemoveAllChildren(this.gameObject);
                        if (localization)
                            gameObject.AddComponent<LocalizationSprite>().folder = "Block";
                    }
                    else if (GetComponent<MeshRenderer>() && emptyMaterial)
                    {
                        GetComponent<MeshRenderer>().material = emptyMaterial;
                        GM.Instance.RemoveAllChildren(this.gameObject);
                    }
                }
            }
          
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == Pub.STRING_TAG_PLAYER)
        {
            // Any player leaving this block is unlocked, whichever side it touched.
            collision.collider.GetComponent<Player>().IsLock = false;
        }
    }
}
