/*
 * Starts a smash sequence once three marker objects all have visible sprites, then keeps the
 * player from jumping.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class SmashScript : MonoBehaviour
{
    public GameObject condition1;
    public GameObject condition2;
    public GameObject condition3;
    private bool smashStarted;

    public GameObject plant1;
    public GameObject plant2;
    public GameObject hammar;

    public GameObject sceen;

    public GameObject[] noCollider;

    private GameObject player;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        //这里为了兼容开头地图
        if(condition1.GetComponent<SpriteRenderer>().enabled && 
            condition2.GetComponent<SpriteRenderer>().enabled &&
            condition3.GetComponent<SpriteRenderer>().enabled&&!smashStarted) {
            // The flag makes Action run only once, even though the conditions stay true.
            smashStarted = true;
            Action();
        }

        if (smashStarted) {
            // Reapplied every frame after the start, so any jump force set elsewhere is
            // overwritten again.
            player.GetComponent<Player>().SetJumpForce(0f);
        }
    }

    private void Action() {
        plant1.GetComponent<MoveObject>().ActionStart();
        plant2.GetComponent<MoveObject>().ActionStart();
        hammar.GetComponent<MoveObject>().ActionStart();

        sceen.GetComponent<MoveObject>().ActionStart();

        // Each entry needs a BoxCollider2D, which is turned off here so it no longer blocks.
        foreach (GameObject nc in noCollider) {
            nc.GetComponent<BoxCollider2D>().enabled = false;
        }

    }
}
