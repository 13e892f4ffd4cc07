/*
 * Shows a player who enters this trigger as a mirrored clone at a linked exit, and swaps the two
 * once the player is deep enough. On entry the clone is activated under the exit and audioEnter
 * may play. Each stay step copies the player's mirrored local position, rotation, scale and
 * current sprite onto the clone. Past local x 0.23 the player and clone trade world positions.
 * Leaving hides the clone, resets the entry and exit-sound flags, and clears the player's
 * portaling flag 0.1 s later.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    public GameObject exit;
    public GameObject clone;//复制出来的NPC
    private bool enterFlag = true;//为了一次触发
    public AudioSource audioEnter;
    public AudioSource audioExit;
    private bool stayFlag;//防止过程中仍触发
    /// <summary>
    /// Lets audioExit play once per pass; OnTriggerExit2D resets it.
    /// </summary>
    private bool exitAudioFlag;
    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //解决enter过程中复制enter的bug
        if (enterFlag == false)
        {
            return;
        }
        //防止提前复制过多东西
        if (clone == null)
        {
            return;
        }
        // An active clone means a pass is under way, so a second entry is ignored.
        if (clone.activeInHierarchy == true)
        {
            return;
        }
        //与player接触
        if (other.tag == Pub.STRING_TAG_PLAYER)
        {
            clone.SetActive(true);
            enterFlag = false;
            stayFlag = true;
            // Parenting the clone to the exit makes the local position set in OnTriggerStay2D land
            // at the exit.
            clone.transform.parent = exit.transform;
            //防止从一个角落传到另一个角落出现音效
            if (!other.GetComponent<Player>().GetPortaling())
            {
                audioEnter.Play();
                other.GetComponent<Player>().SetPortaling(true);
            }
            player = other.gameObject;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        //防止提前复制过多东西
        if (stayFlag == false)
        {
            return;
        }
        if (other.tag == Pub.STRING_TAG_PLAYER)
        {
            Vector3 posNow = transform.InverseTransformPoint(other.transform.position);
            // Mirrors x: a player at local x 0.1 in this portal puts the clone at local x -0.1
            // under its parent.
            clone.transform.localPosition = new Vector3((-posNow.x), posNow.y, 0);
            clone.transform.eulerAngles = other.transform.eulerAngles;
            clone.transform.localScale = other.transform.localScale;
            Sprite spriteNow = other.transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite;
            clone.transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite = spriteNow;
            // Past 0.23 on each stay step, player and clone trade positions, and the clone is
            // moved under this portal.
            if (posNow.x > 0.23f)
            {
                changePosition(other.gameObject, clone);
                if (exitAudioFlag == false)
                {
                    exitAudioFlag = true;
                    audioExit.Play();
                }

            }
        }

    }
   

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == Pub.STRING_TAG_PLAYER)
        {
            if (clone != null)
            {
                clone.SetActive(false);
            }
            enterFlag = true;
            exitAudioFlag = false;
            // The flag stays set for 0.1 s, so an immediate entry into another portal skips its
            // enter sound.
            Invoke("Portaling", 0.1f);
        }
    }

    void Portaling()
    {
        if(player)
        {
            player.GetComponent<Player>().SetPortaling(false);
        }
    }

    // 交换位置
    private void changePosition(GameObject player, GameObject clone)
    {
        // 交换两个物体的位置
        Vector3 temp = player.transform.position;
        player.transform.position = clone.transform.position;
        clone.transform.position = temp;
        clone.transform.parent = transform;
    }
}
