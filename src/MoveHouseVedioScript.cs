/*
 * Stages a scripted scene. Once the actor passes a point 1.5 units left of the player, a hand
 * prompt appears while time is slowed. Action later carries the actor and house off to the right
 * and starts the endless object.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class MoveHouseVedioScript : MonoBehaviour
{
    public GameObject house;
    public GameObject actor;
    private bool handShown = false;

    public GameObject hand;
    public CameraScript1_16 director;
    [HideInInspector]
    public bool isMoved;

    private AudioClip clip;

    public GameObject endless;

    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        clip = (AudioClip)Resources.Load("Audio/out");

        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // handShown latches so the slow-motion prompt fires once. Invoke runs on scaled time, so
        // the 0.15 s delay at timeScale 0.1 lasts about 1.5 s of real time.
        if (!handShown &&
            actor.transform.position.x > player.transform.position.x - 1.5f)
        {
            hand.SetActive(true);
            hand.GetComponent<SpriteRenderer>().sortingOrder = 9;
            Time.timeScale = 0.1f;
            handShown = true;

            Invoke("TimeScale", 0.15f);
        }
    }

    public void Action()
    {
        isMoved = true;
        AudioManager.Instance.Play(clip, 1f, false);

        GameObject.Find("Player").GetComponent<PlayerPositionScript>().enabled = false;

        Sequence actorAnim = DOTween.Sequence();
        actorAnim.Append(actor.transform.DOBlendableLocalMoveBy(new Vector2(0, 1.7f), 0.5f).SetEase(Ease.OutBack));
        actorAnim.AppendInterval(1f);
        actorAnim.Append(actor.transform.DOBlendableLocalMoveBy(new Vector2(30, 0), 5f).SetEase(Ease.OutBack));

        Sequence houseAnim = DOTween.Sequence();
        // The 1.5 s wait equals the actor's 0.5 s rise plus its 1 s pause, so the house and actor
        // start their 30-unit slide together.
        houseAnim.AppendInterval(1.5f);
        houseAnim.Append(house.transform.DOBlendableLocalMoveBy(new Vector2(30, 0), 5f).SetEase(Ease.OutBack));

        Sequence waitAnim = DOTween.Sequence();
        waitAnim.AppendInterval(2.5f);
        waitAnim.AppendCallback(() =>
        {
        });

        endless.GetComponent<MoveObject>().ActionStart();
    }

    void TimeScale()
    {
        Time.timeScale = 1;
        hand.SetActive(false);
        hand.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }
}
