/*
 * Stages the house push. Update shows a hint hand and slows time to 0.1 once the actor is within
 * 1.5 of the player and past x 23.5, and an Invoke later restores normal time. When Action is
 * called, it marks the house as moved and turns off the player's position check. It then tweens
 * the actor and the house 30 units right and calls the director's Faild 2.5 s later.
 */
using DG.Tweening;
using DG.Tweening.Core;

using UnityEngine;
/// <summary>
/// 房屋在3d物理世界推动
/// </summary>
public class MoveHouseScript : MonoBehaviour
{
    public GameObject house;
    public GameObject actor;
    bool handShown;
    public GameObject hand;
    public CameraScript1_16 director;

    [HideInInspector]
    public bool isMoved=false;
    AudioClip clip;
    GameObject player;
    void Start()
    {
        clip=Resources.Load("Audio/out") as AudioClip;
        player = GameObject.Find("Player");
    }

    void Update()
    {
        if (!handShown&&actor.transform.position.x > player.transform.position.x - 1.5f&&actor.transform.position.x>23.5)
        {
            // 移动
            hand.SetActive(true);
            hand.GetComponent<SpriteRenderer>().sortingOrder=9;
            Time.timeScale=0.1f;
            handShown=true;
            // Invoke delays run in scaled time, so at timeScale 0.1 this 0.15 s wait lasts about
            // 1.5 s of real time.
            Invoke("TimeScale",0.15f);
        }

    }

    public void Action()
    {
        isMoved=true;
        AudioManager.Instance.Play(clip, 1);
        // Turning off PlayerPositionScript stops its per-frame out-of-house check, so it cannot
        // also call Faild while the player is carried off.
        GameObject.Find("Player").GetComponent<PlayerPositionScript>().enabled=false;
        Sequence actorAnim = DOTween.Sequence();
        actorAnim
        .Append(actor.transform.DOBlendableLocalMoveBy(new Vector2(0, 1.7f), 0.5f).SetEase(Ease.OutBack))
        .AppendInterval(1)
        .Append(actor.transform.DOBlendableLocalMoveBy(new Vector2(30, 0), 5).SetEase(Ease.OutBack));
        // The house starts moving 1.5 s in, which is when the actor's 0.5 s lift and 1 s pause
        // have both ended.
        Sequence houseAnim = DOTween.Sequence();
        houseAnim
        .AppendInterval(1.5f)
        .Append(house.transform.DOBlendableLocalMoveBy(new Vector2(30, 0), 5).SetEase(Ease.OutBack));
        
        Sequence faildAnim = DOTween.Sequence();
        faildAnim
        .AppendInterval(2.5f)
        .AppendCallback(() =>
        {
            director.Faild();
        });

    }
    void TimeScale(){
        Time.timeScale=1;
        hand.SetActive(false);
        hand.GetComponent<SpriteRenderer>().sortingOrder=0;
    }
}
