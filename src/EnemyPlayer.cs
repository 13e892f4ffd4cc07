using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyPlayer : MonoBehaviour {


	[SerializeField] private float m_MaxSpeed = 10f;                    // The fastest the player can travel in the x axis.
	[SerializeField] private float m_JumpForce = 400f;                  // Amount of force added when the player jumps.
	[SerializeField] private bool m_AirControl;                 // Whether or not a player can steer while jumping;
	[SerializeField] private LayerMask m_WhatIsGround;                  // A mask determining what is ground to the character
															// A position marking where to check if the player is grounded.
	Transform m_GroundCheck;
	// Radius of the overlap circle to determine if grounded
	const float k_GroundedRadius = 0.15f;                               
	bool m_Grounded;
	// A position marking where to check for ceilings
	Transform m_CeilingCheck;                                           
	// Radius of the overlap circle to determine if the player can stand up
	const float k_CeilingRadius = 0.01f;                                
	[HideInInspector]
	public bool IsLock;     //解锁动画用的                        
	[HideInInspector]
	public bool IsDead;     //是否已经死亡
	[HideInInspector]
	public GameObject KillBy;   //被谁杀了

	Animator m_Anim;                                                   
	Rigidbody2D m_Rigidbody2D;     							
	bool m_FacingRight = true;
	RaycastHit2D hitinfo;
	public float m_DelayMove = 10f;
	bool m_Jump;

	[HideInInspector]
	public bool m_StartMove;

	// Use this for initialization
	void Awake () {
		m_GroundCheck = transform.Find ("GroundCheck");
		m_CeilingCheck = transform.Find ("CeilingCheck");
		m_Anim = transform.Find ("Sprite").GetComponent<Animator> ();
		m_Rigidbody2D = GetComponent<Rigidbody2D> ();
		// Movement starts m_DelayMove seconds after Awake, 10 by default.
		Invoke ("StartMove", m_DelayMove);
	}

	void StartMove () {
		m_StartMove = true;
	}

	void FixedUpdate()
	{
		// After death all physics updates stop, including ground checks.
		if (IsDead)
		{
			return;
		}

		m_Grounded = false;
		Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
		for (int i = 0; i < colliders.Length; i++)
		{
			// Skips this object's own colliders, which may lie on a ground layer.
			if (colliders [i].gameObject != gameObject) {
				m_Grounded = true;
			}
		}

		m_Anim.SetBool("Ground", m_Grounded);
		m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);

		if (!m_Grounded)
		{
			// In the air the body is unparented, so it stops riding moving platforms.
			transform.parent = null;
		}
		if (m_StartMove)
			Move (-1f, m_Jump);
		// A jump request lasts one physics step and is then dropped if it could not be used.
		m_Jump = false;
	}

	// Move the character
	public void Move(float move, bool jump)
	{
		//只有在地面上，或者控制air control的时候
		if (m_Grounded || m_AirControl)
		{
			m_Anim.SetFloat("Speed", Mathf.Abs(move));
			//移动(x,y)轴不变化
			m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);
			
			//方向控制
			if (move > 0 && !m_FacingRight)
			{
				// ... flip the player.
				Flip();
			}
			else if (move < 0 && m_FacingRight)
			{
				// ... flip the player.
				Flip();
			}
		}
		// If the player should jump...
		if (m_Grounded && jump && m_Anim.GetBool("Ground") )
			{
				// Add a vertical force to the player.
				m_Grounded = false;
				// Ground is cleared here as well so the Animator check cannot let a second jump
				// through in the same step.
				m_Anim.SetBool("Ground", false);
				m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
			}
	}

	//死亡
	public void Dead()
	{
		if (IsDead)
		{
			return;
		}
		IsDead = true;
		m_Anim.SetBool("Dead",true);
		m_Rigidbody2D.velocity = Vector3.zero;
		// X is frozen but Y is left free, so the body can still fall.
		m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
		GetComponent<PolygonCollider2D>().enabled = false;
		// Swaps the shape collider for the box used while dead.
		GetComponent<BoxCollider2D>().enabled = true;
		// KillBy must be set before Dead is called, or this throws.
		if (KillBy.GetComponent<PlayerBoss>())
		{
			Invoke("Restart",3f);
		}else
			Invoke("Restart",1.4f);

	}
	void Restart () {
		// Stops PlayerBoss before the defeat dialog appears.
		GameObject.Find("PlayerBoss").GetComponent<PlayerBoss>().m_MaxSpeed = 0;
		GameObject.Find("PlayerBoss").GetComponent<PlayerBoss>().CanJump = false;
		GM.Instance.DefeatDialog();
	}

	//左右方向的转换
	void Flip()
	{
		//计算移动方向 水平移动决定了翻转
		m_FacingRight = !m_FacingRight;

		//Scale所有的本地数据（x,y,z）来控制朝哪边移动
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == Pub.STRING_TAG_LOC_SAVE)
		{
			Pub.g_save=true;
		}
		// Enemies with a Stepped component do not kill this runner.
		if (collision.tag == Pub.STRING_TAG_ENEMY && collision.GetComponent<Stepped>()==null)
		{
			Debug.Log("156行trigger触发");
			KillBy=collision.gameObject;
			Dead();
		}
		// Finishing counts only for an object without PlayerPower.
		if (collision.tag == Pub.STRING_TAG_LOC_FINISH && !GetComponent<PlayerPower>())
		{
			Debug.Log("没撞到吧");
			Pub.g_finish=true;
			m_StartMove = false;
			if (GetComponent<Rigidbody2D>())
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			Invoke("Win",0.5f);
		}	
	}
	void Win()
	{
		GM.Instance.WinDialog();
	}
	void OnCollisionEnter2D (Collision2D collision) {
		if (collision.collider.tag == Pub.STRING_TAG_ENEMY && collision.collider.GetComponent<Stepped>() == null) {
			Debug.Log("169行Collision触发");
			KillBy=collision.collider.gameObject;
			Dead ();
		}
	}
	void OnCollisionStay2D (Collision2D collision) {
		try
		{
			// A miss leaves hitinfo.transform null, so the catch below clears the parent.
			hitinfo = Physics2D.Raycast(transform.position, Vector2.down, 1.5f, 1<<LayerMask.NameToLayer("MoveAndRoutateGround"));
			if (hitinfo.transform.gameObject.layer == LayerMask.NameToLayer("MoveAndRoutateGround")) {
				transform.parent = hitinfo.transform;
			}
			else if (hitinfo.transform.gameObject.layer != LayerMask.NameToLayer("NothingToDo"))
			{
				transform.parent = null;
			}
		}
		catch
		{
			transform.parent = null;
		}

	}

	// Update is called once per frame
	void Update () {
	}

	public void Jump () {
		// The jump flag is set 0.1s later and is used by the next FixedUpdate.
		Invoke ("JumpInvoke",0.1f);
	}

	void JumpInvoke()
	{
		m_Jump = true;
	}
}
