/*
 * Drives a 2D platformer character. Update latches a jump key press into m_Jump. FixedUpdate
 * refreshes the grounded state from an overlap circle, passes the horizontal axis and the latched
 * jump to Move, then clears the latch. Move sets horizontal velocity, flips facing by negating
 * scale x, and pushes the body up or, under reversed gravity, down to jump. Trigger and collision
 * callbacks handle save points, enemies and the finish, and Dead and the finish path schedule GM
 * dialogs through Invoke. Shared state lives in static Pub fields such as g_finish, g_gravityDown
 * and g_save.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour
{
    [SerializeField] private float m_MaxSpeed = 10f;                    // 最大速度
    [SerializeField] private float m_JumpForce = 400f;                  // 跳跃力
    [Range(0, 1)] [SerializeField] private float m_CrouchSpeed = .36f;  // 蹲跳速度
    [SerializeField] private bool m_AirControl = false;                 // 在空中是否能控制角色
    [SerializeField] private LayerMask m_WhatIsGround;                  // 确定什么是地面
    
    /// <summary>
    /// When false, Update never latches a jump; a grounded press may instead play the error sound.
    /// </summary>
    public bool CanJump = true;//是否能跳跃

    [HideInInspector]
    public KeyCode jump = KeyCode.Space;

    [HideInInspector]
    public bool IsLock = false;//角色是否被锁
    
    [HideInInspector]
    public bool IsDead = false;//角色是否死亡

    [HideInInspector]
    public GameObject KillBy = null;

    /// <summary>
    /// Length of the rotation tween in GravityShift; at 0, FixedUpdate instead forces the rotation
    /// to -180 every step while gravity is up.
    /// </summary>
    public float gravityShiftTime = 0.05f;

    //是否向右，是则继续向右，否则向左
    private bool m_FacingRight = true;  

    private Transform m_GroundCheck;    // 角色地面边缘碰撞检测
    const float k_GroundedRadius = .15f; // 碰撞检测半径
    private bool m_Grounded;            // 角色是否落到地上
    private Transform m_CeilingCheck;   // 对头顶点的监测
    const float k_CeilingRadius = .01f; // 天花板碰撞检测的半径

    private Animator m_Anim;            // 动作控制器
    private Rigidbody2D m_Rigidbody2D;  // 刚体
    
    private RaycastHit2D hitinfo; //用于检测脚下的物体信息

    /// <summary>
    /// Not read inside this class; Portal sets and reads it through SetPortaling and GetPortaling.
    /// </summary>
    private bool m_Portaling = false;

    /// <summary>
    /// True while gravity points up, as set by GravityShift; Move negates the jump force while it
    /// holds.
    /// </summary>
    private bool gravityShift = false;

    /// <summary>
    /// When set, ground contact counts only while vertical speed is under 0.001, so rising through
    /// a ground collider does not ground the player.
    /// </summary>
    public bool needOneWayJump = false;

    /// <summary>
    /// While true, FixedUpdate passes zero move and no jump to Move, and Update stops latching
    /// jumps.
    /// </summary>
    private bool isStop = false;

    //播放死亡音效组
    private AudioClip[] clipDeath = new AudioClip[2] { null, null };
    private AudioClip clipJump = null;

    private AudioClip errorJump = null;

    private AudioClip clipSave = null;
    
    private AudioClip clipLaugh = null;

    //宽恕跳的次数
    private int graceJumpTime = 2;
    /// <summary>
    /// Counts physics steps since the player left the ground; Move accepts a jump while it is above
    /// 0, even when airborne.
    /// </summary>
    private int graceTimer;

    /// <summary>
    /// Cleared when the error sound plays and restored 0.5 s later by ResetError, so repeated
    /// presses play it at most twice a second.
    /// </summary>
    private bool errorSoundReady = true;

    /// <summary>
    /// Written by Update, which runs each frame, and consumed by FixedUpdate, so a press made
    /// between physics steps is not lost.
    /// </summary>
    private bool m_Jump = false;
    
    void Awake()
    {
        // 找到关键节点
        m_GroundCheck = transform.Find("GroundCheck");
        m_CeilingCheck = transform.Find("CeilingCheck");
        // The Animator sits on the child named Sprite, not on this object.
        m_Anim = transform.Find("Sprite").GetComponent<Animator>();
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        clipDeath[0] = (AudioClip)Resources.Load(Pub.STRING_AUDIO_DIE_1);
        clipDeath[1] = (AudioClip)Resources.Load(Pub.STRING_AUDIO_DIE_2);
        clipJump = (AudioClip)Resources.Load(Pub.STRING_AUDIO_JUMP);
        errorJump = (AudioClip)Resources.Load(Pub.STRING_AUDIO_ERROR);
        clipSave = (AudioClip)Resources.Load(Pub.STRING_AUDIO_SAVE);
        clipLaugh = (AudioClip)Resources.Load(Pub.STRING_AUDIO_LAUGH_AT);
    }

    public void Stop(bool stop)
    {
        isStop = stop;
    }

    public bool GetIsStop()
    {
        return isStop;
    }

    private void FixedUpdate()
    {
        // Uses the grounded state from the previous step. If the player was grounded last step and
        // walks off now, the timer is 2 and Move still allows a jump; on the next step it drops to
        // 1, still allowed; on the step after it is 0 and the jump is refused.
        if(m_Grounded)
        {
            graceTimer = graceJumpTime;
        }    
        else
        {
            graceTimer -= 1;
        }
        
        // The grace timer is updated above these returns, so it keeps counting while the body is
        // kinematic or the player is dead. A Rigidbody2D destroyed at the finish compares as null
        // here and stops all further physics work.
        if (!m_Rigidbody2D)
            return;
        if (m_Rigidbody2D.isKinematic)
            return;
        if(IsDead)
        {
            return;
        }
        // Rebuilt from scratch each step: any collider in m_WhatIsGround that is not this object
        // grounds the player.
        m_Grounded = false;
        // 获取角色底部检测处的2D碰撞体（判断是否碰到了 Channel Layer层）
        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
        if(needOneWayJump == false)
        {
            for (int i = 0; i < colliders.Length; ++i)
            {
                if (colliders[i].gameObject != gameObject)
                    m_Grounded = true;
            }
        }
        else
        {
            for (int i = 0; i < colliders.Length; ++i)
            {
                if(colliders[i].gameObject != gameObject && Mathf.Abs(m_Rigidbody2D.velocity.y) < 0.001f)
                {
                    m_Grounded = true;
                }
            }
        }
        
        // Move requires both this Animator flag and m_Grounded to allow a normal jump.
        m_Anim.SetBool("Ground", m_Grounded);

        // 更新竖直方向上的动画
        m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);

        if (!m_Grounded)
        {
            // Leaving the ground detaches the player from any platform that OnCollisionStay2D
            // parented it to, and turns interpolation back on, since riding a platform switches it
            // off.
            transform.parent = null;
            if(m_Rigidbody2D.interpolation != RigidbodyInterpolation2D.Interpolate)
            {
                m_Rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
            }
        }

        // With a zero tween time, GravityShift does no visible turn, so the flipped rotation is
        // enforced here.
        if(gravityShiftTime == 0 && !Pub.g_gravityDown)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, -180));
        }

        // 获取玩家的输入信息
        bool crouch = false;
        // Axis value in the range -1 to 1; Move scales it by m_MaxSpeed, so 0.5 gives 5 units per
        // second.
        float move = CrossPlatformInputManager.GetAxis("Horizontal");

        if (isStop)
        {
            //Player停止
            Move(0, crouch, false);
        }
        else
        {
            Move(move, crouch, m_Jump);
        }
        
        // Cleared whether or not Move jumped, so a press that misses the jump window is not
        // carried into later steps.
        m_Jump = false;
    }

    public void Move(float move, bool crouch, bool jump)
    {
        // At the finish only horizontal input is zeroed; the jump input still reaches the jump
        // check below.
        if (Pub.g_finish)
            move = 0;

        // 如果角色头上有东西，就即使输入了不下蹲的信息也会继续保持下蹲状态
        if (!crouch && m_Anim.GetBool("Crouch"))
        {
            // 头顶的检测点是否碰到了不可突破的边缘，是的话保持下蹲动作
            if (Physics2D.OverlapCircle(m_CeilingCheck.position, k_CeilingRadius, m_WhatIsGround))
                crouch = true;
        }

        // 更新下蹲动作信息 并 禁止角色碰撞
        m_Anim.SetBool("Crouch", crouch);

        // 角色如果落地了或者允许空中可控制角色
        if (m_Grounded || m_AirControl)
        {
            // 判断是否要下蹲，目前还没有下蹲的相关逻辑
            move = (crouch ? move * m_CrouchSpeed : move);
            // 更新奔跑动作的幅度
            m_Anim.SetFloat("Speed", Mathf.Abs(move));
            // 更新速度状态
            m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);

            // 判断并确定角色面朝的方向
            if (move > 0 && !m_FacingRight)
            {
                // m_FacingRight changes only inside Flip, so it stays in step with the sign of
                // scale x.
                Flip();
            }
            else if (move < 0 && m_FacingRight)
            {
                Flip();
            }
        }
        // 判断角色是否跳跃，如果落地了且跳跃的话
        if (((m_Grounded && m_Anim.GetBool("Ground")) || graceTimer>0) && jump)
        {
            // Zeroing the timer stops a second jump in the next airborne steps; otherwise a jump
            // taken at timer 2 would allow another one a step later at 1.
            graceTimer = 0;
            // 清除碰撞标志
            m_Grounded = false;
            // 修改动作信息为跳跃
            m_Anim.SetBool("Ground", false);
            // 给刚体增加一个y方向上的力，使player往上蹦
            int direction = gravityShift ? -1 : 1;
            // Under reversed gravity the force is negated, so an m_JumpForce of 400 gives (0,
            // -400).
            m_Rigidbody2D.AddForce(new Vector2(0f, direction * m_JumpForce));
            AudioManager.Instance.Play(clipJump);
        }
    }

    public void DoNew()
    {
        GameObject bgm = GameObject.Find("BgmNew");
        // The sequence lowers the BgmNew volume from 0.9 by 0.1 every 0.1 s, reaching 0 after
        // about 0.9 s, then destroys the object; it runs as a tween, so this method returns at
        // once.
        Sequence s = DOTween.Sequence();
        s.AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.9f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.8f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.7f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.6f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.5f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.4f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.3f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.2f; })
            .AppendInterval(0.1f)
            .AppendCallback(() => { bgm.GetComponent<AudioSource>().volume = 0.1f; })
            .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                bgm.GetComponent<AudioSource>().volume = 0;
                Destroy(GameObject.Find("BgmNew"));
            });
        // Clearing g_isNew makes later deaths in this level skip the fade and the 3 s delay.
        GameObject.Find("Global").GetComponent<IfIsNew>().DeathAction();
        Pub.g_isNew = false;
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    public void Dead()
    {
        // Both the trigger and the collision handler can reach Dead for the same enemy, so the
        // guard keeps the sounds and restart from running twice.
        if (IsDead == true)
        {
            return;
        }
        if(KillBy)
        {
            Debug.Log("被"+KillBy.name+"杀");
            if(KillBy.GetComponent<LaughAtScript>())
            {
                AudioManager.Instance.Play(clipLaugh);
            }
        }
        IsDead = true;
        m_Anim.SetBool("Dead", true);
        m_Rigidbody2D.velocity = Vector3.zero;
        // Assigning FreezeRotation replaces any earlier constraints; position stays free, so the
        // body can still fall.
        m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
        // The integer overload of Random.Range excludes the upper bound, so the index is 0 or 1.
        AudioManager.Instance.Play(clipDeath[UnityEngine.Random.Range(0, 2)]);
        // Delay starts at 1.4 s, becomes 3 s with CameraScript1_14 or on a new level, and becomes
        // 2 s for an EnemyStone kill, which wins because it is checked last.
        float delay = 1.4f;
        if (GameObject.Find("Camera").GetComponent<CameraScript1_14>())
        {
            delay = 3f;
        }
        if(Pub.g_isNew)
        {
            delay = 3f;
            DoNew();
        }
        // When MoveHouseScript reports isMoved, no restart is scheduled here at all.
        if(GameObject.Find("Global").GetComponent<MoveHouseScript>() && GameObject.Find("Global").GetComponent<MoveHouseScript>().isMoved)
        {
            return;
        }
        if (KillBy && KillBy.name == "EnemyStone")
        {
            delay = 2f;
        }
        // Restart runs after the chosen delay and opens the defeat dialog through GM.
        Invoke("Restart", delay);
    }

    void Restart()
    {
        GM.Instance.DefeatDialog();
    }

    private void Flip()
    {
        // 切换标志位
        m_FacingRight = !m_FacingRight;

        // 修改角色的物体大小，让从后面看也能看到自己的角色模型
        Vector3 theScale = transform.localScale;
        // Negating scale x mirrors the whole object, including its child check points and sprite.
        theScale.x *= -1;
        transform.localScale = theScale;
    }
    

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //检测是否死亡
        if (collision.tag == Pub.STRING_TAG_LOC_SAVE)
        {
            // A dynamic save point stores its position in g_locSave and plays the sound only when
            // that position changes, so re-entering the same point is silent. A fixed point plays
            // it only while g_save is still false.
            if (GameObject.Find("Global").GetComponent<StartScript>().isDymaticLoc)
            {
                Debug.Log("没错是的");
                //防止连续触发复活
                if (Pub.g_locSave != collision.transform.position)
                {
                    AudioManager.Instance.Play(clipSave);
                    Debug.Log("声效");

                }
                Pub.g_locSave = collision.transform.position;
            }
            else
            {
                if (!Pub.g_save)
                {
                    AudioManager.Instance.Play(clipSave);
                    Debug.Log("声效");
                }
            }
            // Set for both kinds of save point.
            Pub.g_save = true;
        }

        if (collision.tag == Pub.STRING_TAG_ENEMY)
        {
            // The enemy kills only when the player has no PlayerPower and the enemy has no Stepped
            // component; HP is zeroed before Dead runs.
            if (!GetComponent<PlayerPower>() && collision.GetComponent<Stepped>() == null)
            {
                KillBy = collision.gameObject;
                if (GetComponent<CharactorHp>())
                {
                    GetComponent<CharactorHp>().HpValue = 0;
                }
                Dead();
            }
        }
        if (collision.tag == Pub.STRING_TAG_LOC_FINISH)
        {
            if (!GetComponent<PlayerPower>())
            {
                Debug.Log("没撞到吧");
                // g_finish zeroes horizontal input in Move, and isStop stops jumps; Win opens the
                // win dialog 0.5 s later.
                Pub.g_finish = true;
                isStop = true;
                if (GetComponent<Rigidbody2D>())
                {
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    // If the player is airborne, the Rigidbody2D is removed so the player stays
                    // where it touched the finish.
                    if (!GetComponent<Player>().m_Grounded)
                    {
                        Destroy(GetComponent<Rigidbody2D>());
                    }
                }
                Invoke("Win", 0.5f);
            }
        }
    }

    private void Win()
    {
        GM.Instance.WinDialog();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {        
        // Same kill rule as the trigger path, applied to solid enemy colliders.
        if (collision.collider.tag == Pub.STRING_TAG_ENEMY)
        {
            if (!GetComponent<PlayerPower>() && collision.collider.GetComponent<Stepped>() == null)
            {
                KillBy = collision.collider.gameObject;
                if (GetComponent<CharactorHp>())
                {
                    GetComponent<CharactorHp>().HpValue = 0;
                }
                Dead();
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        try
        {
            
            // Casts 1.5 units toward the current gravity, against MoveAndRoutateGround only; a hit
            // parents the player to that object with interpolation off, so the player rides it.
            hitinfo = Physics2D.Raycast(transform.position, Pub.g_gravityDown ? Vector2.down : Vector2.up, 1.5f, 1 << LayerMask.NameToLayer("MoveAndRoutateGround"));
            // When the ray hits nothing, hitinfo.transform is null and this access throws; the
            // catch then detaches the player and restores interpolation.
            if (hitinfo.transform.gameObject.layer == LayerMask.NameToLayer("MoveAndRoutateGround"))
            {
                transform.parent = hitinfo.transform;
                m_Rigidbody2D.interpolation = RigidbodyInterpolation2D.None;
            }
            else if(hitinfo.transform.gameObject.layer != LayerMask.NameToLayer("NothingToDo"))
            {
                transform.parent = null;
                if (m_Rigidbody2D.interpolation != RigidbodyInterpolation2D.Interpolate)
                {
                    m_Rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
                }
            }
        }
        catch
        {
            if (m_Rigidbody2D.interpolation != RigidbodyInterpolation2D.Interpolate)
            {
                m_Rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
            }
            transform.parent = null;
        }
    
    }

    private void Update()
    {
        // A pending jump is left alone until FixedUpdate consumes it.
        if (!m_Jump)
        {
            if (CanJump && !isStop)
            {
                m_Jump = Input.GetKeyDown(jump);
            }
            else
            {
                m_Jump = false;
                // With jumping disabled, a grounded press plays the error sound only while the
                // object named no has a working JumpNoScript.
                if(GameObject.Find("no") && GameObject.Find("no").GetComponent<JumpNoScript>().working && !isStop)
                {
                    if(m_Grounded)
                    {
                        if(Input.GetKeyDown(jump))
                        {
                            if(errorSoundReady)
                            {
                                AudioManager.Instance.Play(errorJump);
                                errorSoundReady = false;
                                Invoke("ResetError", 0.5f);
                            }
                            
                        }
                    }
                }
            }
        }
    }

    void ResetError()
    {
        errorSoundReady = true;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {

    }

    public bool GetGround()
    {
        return m_Grounded;
    }

    public bool GetJump()
    {
        return m_Jump;
    }

    public float GetJumpForce()
    {
        return m_JumpForce;
    }
    public void SetJumpForce(float value)
    {
        m_JumpForce = value;
    }

    public bool GetPortaling()
    {
        return m_Portaling;
    }

    public void SetPortaling(bool portaling)
    {
        m_Portaling = portaling;
    }
    
    public void GravityShift()
    {
        // dir is 1 only when gravity now points up, giving a -180 degree turn; when gravity is
        // down, rotation resets to 0 and the tween turns by 0. Pub.g_gravityDown must be updated
        // before this call.
        int dir = Pub.g_gravityDown ? 0 : 1;
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        transform.DOBlendableLocalRotateBy(new Vector3(0, 0, dir * -180), gravityShiftTime);
        gravityShift = !Pub.g_gravityDown;
        // A 180 degree turn mirrors both axes, so flipping the sprite on x restores left and right
        // while reversed.
        transform.Find("Sprite").GetComponent<SpriteRenderer>().flipX = gravityShift;
    }

    public bool GetIsRight()
    {
        return m_FacingRight;
    }
}
