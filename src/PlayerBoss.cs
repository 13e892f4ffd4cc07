using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Boss character driven by the horizontal axis and a jump key; whatever it touches that is not
/// ground or a location trigger loses its physics and is knocked flying.
/// </summary>
public class PlayerBoss : MonoBehaviour
{

	public float m_MaxSpeed = 10f;                    // The fastest the player can travel in the x axis.
    [SerializeField] private float m_JumpForce = 400f;                  // Amount of force added when the player jumps.
    [SerializeField] private bool m_AirControl = false;                 // Whether or not a player can steer while jumping;
    [SerializeField] private LayerMask m_WhatIsGround;                  // A mask determining what is ground to the character
    public bool CanJump = true;                                // 是否可以跳跃
    [HideInInspector] public bool IsLock = false;
    [HideInInspector] public bool IsDead = false;                       // 判断游戏角色是否已经死亡  
    [HideInInspector] public GameObject KillBy;                         // 死亡的时候
    private Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
	const float k_GroundedRadius = .15f; // Radius of the overlap circle to determine if grounded
	private bool m_Grounded;            // Whether or not the player is grounded.
	private Transform m_CeilingCheck;   // A position marking where to check for ceilings
	const float k_CeilingRadius = .01f; // Radius of the overlap circle to determine if the player can stand up
	private Animator m_Anim;            // Reference to the player's animator component.
	private Rigidbody2D m_Rigidbody2D;
	private bool m_FacingRight = true;  // For determining which way the player is currently facing.
	private RaycastHit2D hitinfo;
    [HideInInspector] public KeyCode jump = KeyCode.Space;
    private bool m_Jump;
	/// <summary>
	/// Start runs after Awake, so the clips load after the ground and ceiling references are set.
	/// </summary>
	public void Start()
	{
		// Setting up references.
        clip = (AudioClip)Resources.Load("Audio/crash_others");
        shakeClip = (AudioClip)Resources.Load("Audio/earth_quake");
        effect = null;
        // The quake sound stays blocked for the first 0.5 s, since playingShakeClip starts true
        // and only ShakeClip clears it.
        Invoke("ShakeClip", 0.5f);
	}


    void Awake()
	{
		// Setting up references.
		m_GroundCheck = transform.Find("GroundCheck");
		m_CeilingCheck = transform.Find("CeilingCheck");
        m_Anim = transform.Find("Sprite").GetComponent<Animator>();
		m_Rigidbody2D = GetComponent<Rigidbody2D>();
    }
   


	void FixedUpdate()
	{
	    // 是否死亡
	    if (IsDead)
	    {
	        return;
	    }


	    // 检测是否在地面上
        m_Grounded = false;
        // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
		// Colliders on this object itself are skipped, so the boss never counts as standing on its
		// own body.
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i].gameObject != gameObject)
				m_Grounded = true;
		}
        
        // 对动画进行控制
        m_Anim.SetBool("Ground", m_Grounded);

        // Vertical velocity drives the rising and falling animation states.
        m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);

	    // Leaving the ground detaches the boss from any parent, so it stops riding a moving
	    // platform once airborne.
	    if (!m_Grounded)
	    {
	        transform.parent = null;
	    }
        
        // Move the character
        {
	        float move = CrossPlatformInputManager.GetAxis("Horizontal");
	        Move(move, m_Jump);
	        // The jump request is consumed every physics step, so one key press gives at most one
	        // jump attempt.
	        m_Jump = false;
        }
	}

    // 控制角色的行走
    public void Move(float move, bool jump)
    {
        //only control the player if grounded or airControl is turned on
        if (m_Grounded || m_AirControl)
        {
            // The Speed animator parameter is set to the absolute value of the horizontal input.
            m_Anim.SetFloat("Speed", Mathf.Abs(move));

            // Move the character
            m_Rigidbody2D.velocity = new Vector2(move*m_MaxSpeed, m_Rigidbody2D.velocity.y);
           
            // If the input is moving the player right and the player is facing left...
            if (move > 0 && !m_FacingRight)
            {
                // ... flip the player.
                Flip();
            }
            // Otherwise if the input is moving the player left and the player is facing right...
            else if (move < 0 && m_FacingRight)
            {
                // ... flip the player.
                Flip();
            }
           
        }
        // If the player should jump...
        if (m_Grounded && jump && m_Anim.GetBool("Ground"))
        {
            // Add a vertical force to the player.
            m_Grounded = false;
            // Clearing Ground here stops a second jump force in the next step before the overlap
            // check runs again.
            m_Anim.SetBool("Ground", false);
            m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
        }
    }


	private void Flip()
	{
		// Switch the way the player is labelled as facing.
        m_FacingRight = !m_FacingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        // Mirroring the x scale flips child objects too, including GroundCheck and CeilingCheck.
        theScale.x *= -1;
        transform.localScale = theScale;
	}

    private bool playingShakeClip = true;
    /// <summary>
    /// Reopens the quake sound gate; a new quake sound can start at most once every 0.5 s.
    /// </summary>
    private void ShakeClip()
    {
        playingShakeClip = false;
    }

    // 碰撞检测
	void OnTriggerEnter2D(Collider2D collision)
	{
        if (collision.transform.tag == Pub.STRING_TAG_LOC_SHAKE)
        {
            // The camera shake stays enabled after this; nothing here turns it off again.
            ground.GetComponent<ShakeCamera>().enabled = true;
            if (!playingShakeClip)
            {
                Debug.Log("音效呢"+shakeClip.name);
                AudioManager.Instance.Play(shakeClip);
                playingShakeClip = true;
                Invoke("ShakeClip", 0.5f);
            }
        }
        else if (collision.transform.tag != Pub.STRING_TAG_GROUND&& collision.transform.tag != Pub.STRING_TAG_LOC_TRIGGER){
	        // The physics body is removed first so the tweens below move the object without
	        // gravity fighting them.
	        if (collision.gameObject.GetComponent<Rigidbody2D>())
	        {
	            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
	        }
	       // Objects level with or left of the boss fly left by 100 units, the rest fly right.
	       int flyX=100;
	        if (collision.transform.position.x <= transform.position.x)
	        {
	            flyX = -100;
	        }
	        else
	        {
	            flyX = 100;
	        }
	        Destroy(collision.gameObject.GetComponent<BoxCollider2D>());
	        // Only sprites drawn above order -5 are raised to 5; deep background layers keep their
	        // order.
	        if (collision.gameObject.GetComponent<SpriteRenderer>()&& collision.gameObject.GetComponent<SpriteRenderer>().sortingOrder>-5)
	        {
	            collision.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
	        }
	        // The object drifts 100 units sideways and 9 up over 9 seconds.
	        collision.transform.DOBlendableLocalMoveBy(new Vector3(flyX, 9, 0), 9);
	        Sequence spin = DOTween.Sequence();
	        spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f, RotateMode.Fast));
	        // Each 0.1 s spin yoyos, so 100 loops last about 10 s, just past the 9 s drift.
	        spin.SetLoops(100, LoopType.Yoyo);
            GM.Instance.PlayAudio(clip, collision.gameObject,0.3f);
            GM.Instance.PlayObjectEffectWithCheck(effect,collision.gameObject);
        }
	}

	/// <summary>
	/// Same knock-away handling as the trigger path, applied to solid collisions.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
	    if (collision.transform.tag != Pub.STRING_TAG_GROUND && collision.transform.tag != Pub.STRING_TAG_LOC_TRIGGER)
	    {
	       
	        if (collision.gameObject.GetComponent<Rigidbody2D>())
	        {
	            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
	        }
	        int flyX = 100;
	        if (collision.transform.position.x <= transform.position.x)
	        {
	            flyX = -100;
	        }
	        else
	        {
	            flyX = 100;
	        }
	        Destroy(collision.gameObject.GetComponent<BoxCollider2D>());
	        if (collision.gameObject.GetComponent<SpriteRenderer>()&& collision.gameObject.GetComponent<SpriteRenderer>().sortingOrder>-5)
	        {
	            collision.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
	        }
	        collision.transform.DOBlendableLocalMoveBy(new Vector3(flyX, 9, 0), 9);
	        Sequence spin = DOTween.Sequence();
	        spin.Append(collision.transform.DORotate(new Vector3(0, 0, 180), 0.1f, RotateMode.Fast));
	        spin.SetLoops(100, LoopType.Yoyo);
            GM.Instance.PlayAudio(clip, collision.gameObject,0.3f);
            GM.Instance.PlayObjectEffectWithCheck(effect,collision.gameObject);
        }
	}

    void Update()
    {
        // Once a jump is queued it is held until FixedUpdate consumes it, because Update runs more
        // often than the physics step.
        if (!m_Jump)
        {   //判断是否可以跳跃
            if (CanJump)
            {
                m_Jump = Input.GetKeyDown(jump);
            }
            else
            {
                m_Jump = false;
            }
        }

        //关于铜雀的绘制
        if (transform.position.y < 1.4f)
        {
            m_TopPlant.SetActive(true);
        }
        else
        {
            m_TopPlant.SetActive(false);
        }
        m_TopPlant.transform.position = new Vector3(transform.position.x, transform.position.y + 2.3f, transform.position.z);
    }

    public GameObject m_TopPlant;
    public GameObject ground;
    public GameObject enemyPlayer;
    private bool playerEnemyFlag;
    private AudioClip clip;
    private AudioClip shakeClip;
    private GameObject effect;

    /// <summary>
    /// 获得角色是否在地面上
    /// </summary>
    /// <returns></returns>
    public bool GetGround()
    {
        return m_Grounded;
    }

    /// <summary>
    /// 获得角色的跳跃力
    /// </summary>
    /// <returns></returns>
    public float GetJumpForce()
    {
        return m_JumpForce;
    }
}
