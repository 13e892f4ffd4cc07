using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stepped : MonoBehaviour
{

    public bool stepped;
    public bool canDead;
    public int stepCount;
    int currentCount = 0;


    /// <summary>
    /// One-slot buffer, so only the first contact point is tested; it is cleared first so an
    /// earlier hit's normal is never reused.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];


    AudioClip clip;
    // Use this for initialization
    void Start()
    {
        clip = (AudioClip)Resources.Load("Audio/bounce");
    }


    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Returns early when the collision has no contacts, so contacts[0] is always filled from
        // this collision below.
        if (collision.contacts.Length == 0)    //碰撞的时候获取不到contacts的情况暂时没有查到，所以先做个保护
        {
            return;
        }

        System.Array.Clear(contacts, 0, contacts.Length);

        collision.GetContacts(contacts);

        if (collision.collider.tag == Pub.STRING_TAG_PLAYER)
        {
            if (stepped)
            {
                // Counts as a stomp only when the contact normal is almost vertical: x within ±0.1
                // and y between -1.1 and 0.9.
                if (contacts[0].normal.x >= -0.1 && contacts[0].normal.x <= 0.1 && contacts[0].normal.y >= -1.1 && contacts[0].normal.y <= 0.9)
                {
                    Debug.Log(gameObject.name + "被踩死");
                    DoStepped(collision.collider.gameObject);

                }
                else
                {
                    if (gameObject.tag == Pub.STRING_TAG_ENEMY )
                    {
                        Debug.Log("主角挂了");
                    }
                }
            }
            else
            {
                if (gameObject.tag == Pub.STRING_TAG_ENEMY)
                {
                    Debug.Log("主角挂了");
                }
            }
        }
    }

    /// <summary>
    /// Squash tweens scale Y to 0.23, widen X to 1.5 and move down 0.415 over 0.1 s; while the
    /// enemy can still take hits, each is undone over the next 0.1 s.
    /// </summary>
    void DoStepped(GameObject attaker)
    {
        if (canDead)
        {
            currentCount++;
        }

        Sequence squashY = DOTween.Sequence();
        squashY.Append(transform.DOScaleY(0.23f, 0.1f));

        // Enemies that can die stay flat once hit stepCount times; with stepCount 2 the second
        // stomp leaves it squashed.
        if (!canDead || (canDead && currentCount < stepCount))
        {
            squashY.Append(transform.DOScaleY(1, 0.1f));
        }
        squashY.SetLoops(1);

        Sequence sink = DOTween.Sequence();
        sink.Append(transform.DOBlendableLocalMoveBy(new Vector3(0, -0.415f, 0), 0.1f));


        if (!canDead || (canDead && currentCount < stepCount))
        {
            sink.Append(transform.DOBlendableLocalMoveBy(new Vector3(0, 0.415f, 0), 0.1f));
        }
        sink.SetLoops(1);

        Sequence widenX = DOTween.Sequence();
        widenX.Append(transform.DOScaleX(1.5f, 0.1f));
        if (!canDead || (canDead && currentCount < stepCount))
        {

            widenX.Append(transform.DOScaleX(1, 0.1f));
        }

        // Bounces the stomping player upward with a fixed 500 force.
        attaker.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 500));
        widenX.SetLoops(1);



        AudioManager.Instance.Play(clip, 1f);
    }
}
