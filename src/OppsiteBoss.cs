/*
 * Drives a boss that chases the player, shoots and talks. Update picks a direction, counts time
 * toward AutoAttack and moves through EnemyMoveScript. Stop pauses this, and Hurt can end it by
 * setting isDead. Shots come every 4 seconds until StartAttackFast, invoked 39 seconds after
 * Start, cuts the gap to 1.5. Entering a location trigger shows a speech bubble, one at a time.
 */
using DG.Tweening;
using UnityEngine;

public class OppsiteBoss : MonoBehaviour
{
    private CharactorHp HP;
    private EnemyMoveScript ems;

    bool moveRight = false;
    public GameObject player;

    public GameObject profebBubble;

    private bool isFollow = false;

    private bool speaking = false;

    private float AttackInterval = 4;
    private bool jump = false;

    private bool isSpeaking = false;

    private float curAttack = 0;

    private bool isDead = false;

    public GameObject[] arrayProfebBullet;
    public BubbleKey[] arraySpeakText;

    bool isStop = false;

    // Start is called before the first frame update
    void Start()
    {
        ems = GetComponent<EnemyMoveScript>();

        Invoke("StartAttackFast", 39);

        if (!player)
        {
            player = GameObject.Find("Player");
        }

        HP = GetComponent<CharactorHp>();
    }

    void StartAttackFast()
    {
        AttackInterval = 1.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDead)
        {
            return;
        }
        if (isStop)
        {
            // While stopped, a zero move is sent each frame and the attack timer does not advance.
            ems.Move(0, false);
            return;
        }

        // Between -5 and 5 the previous direction is kept, so the boss does not flip back and
        // forth while overlapping the player.
        if (transform.position.x - player.transform.position.x > 5)
        {
            // left
            moveRight = false;
        }
        else if (transform.position.x - player.transform.position.x < -5)
        {
            // right
            moveRight = true;
        }

        curAttack += Time.deltaTime;
        if (curAttack >= AttackInterval)
        {
            AutoAttack();
            // The timer resets to zero instead of subtracting the interval, so overshoot within a
            // frame is dropped.
            curAttack = 0;
        }

        ems.Move(moveRight ? 1 : -1, jump);
        jump = false;
    }

    void AutoAttack()
    {
        // Spawns 1.5 units ahead on the facing side with a whole-number height offset of -2 to 2,
        // and flies at 5 to 9 units per second, since integer Random.Range excludes the max.
        GameObject bullet = Instantiate(arrayProfebBullet[Random.Range(0, arrayProfebBullet.Length)], new Vector2(transform.position.x + 1.5f * (GetComponent<EnemyMoveScript>().GetIsRight() ? 1 : -1), transform.position.y + Random.Range(-2, 3)), transform.rotation);
        bullet.GetComponent<NormalBullet>().isPlayers = false;
        bullet.GetComponent<NormalBullet>().SetFace(GetComponent<EnemyMoveScript>().GetIsRight());
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<EnemyMoveScript>().GetIsRight() ? 1 : -1, 0) * Random.Range(5, 10);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == Pub.STRING_TAG_LOC_TRIGGER)
        {
            Speak(GM.Instance.GetText(arraySpeakText[Random.Range(0, arraySpeakText.Length)].ToString()));
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == Pub.STRING_TAG_ENEMY)
        {
        }
    }

    public void Stop(bool stop)
    {
        isStop = stop;
    }

    private void Speak(string text)
    {
        if (isSpeaking)
        {
            return;
        }

        isSpeaking = true;

        // The bubble is a child of the boss, so the offsets below are divided by the boss scale;
        // with scale 2, a local 2 gives a world offset of 4.
        GameObject bubble = Instantiate(profebBubble, new Vector2(transform.position.x, transform.position.y), new Quaternion(), this.transform);
        var label = bubble.transform.GetChild(0);

        label.GetComponent<TextMesh>().text = text;

        if (!moveRight)
        {
            label.transform.localScale = new Vector2(Mathf.Abs(label.transform.localScale.x) * -1, label.transform.localScale.y);
            bubble.transform.localPosition = new Vector2(bubble.transform.localPosition.x - 4 / this.transform.localScale.x, bubble.transform.localPosition.y + 4 / this.transform.localScale.y);
        } else
        {
            label.transform.localScale = new Vector2(Mathf.Abs(label.transform.localScale.x), label.transform.localScale.y);
            bubble.transform.localPosition = new Vector2(bubble.transform.localPosition.x + 4 / this.transform.localScale.x, bubble.transform.localPosition.y + 4 / this.transform.localScale.y);
        }

        Sequence seq = DG.Tweening.DOTween.Sequence();
        seq.Append(bubble.transform.DOScale(0, 0));
        // Targets read the scale when the sequence is built, so the bubble pops from 0 to 110
        // percent and settles at its original size within 0.2 seconds.
        seq.Append(bubble.transform.DOScale(new Vector2(bubble.transform.localScale.x * 1.1f, bubble.transform.localScale.y * 1.1f), 0.1f).SetEase(Ease.Linear));
        seq.Append(bubble.transform.DOScale(new Vector2(bubble.transform.localScale.x, bubble.transform.localScale.y), 0.1f).SetEase(Ease.Linear));
        seq.SetLoops(1);

        // The bubble is destroyed after 4 seconds but the lock lifts after 5, so there is a
        // one-second gap before the next bubble.
        Destroy(bubble, 4);

        Invoke("SetSpeakingFalse", 5f);

    }

    void SetSpeakingFalse()
    {
        isSpeaking = false;
    }

    private void Dead()
    {
        isDead = true;

        ems.Dead();
    }

    public void Hurt(int damage)
    {
        HP.HpValue -= damage;
        // HP is clamped at zero before Dead stops movement.
        if (HP.HpValue <= 0)
        {
            HP.HpValue = 0;
            Dead();
        }
    }

    public bool IsRight()
    {
        return moveRight;
    }
}
