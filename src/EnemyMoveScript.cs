using UnityEngine;

public class EnemyMoveScript : MonoBehaviour
{
    [SerializeField] private float m_MaxSpeed = 10f;                    // The fastest the player can travel in the x axis.
    [SerializeField] private float m_JumpForce = 400f;                  // Amount of force added when the player jumps.
    [SerializeField] private bool m_AirControl = false;                 // Whether or not a player can steer while jumping;
    [SerializeField] private LayerMask m_WhatIsGround;                  // A mask determining what is ground to the character
    [HideInInspector] private Transform m_GroundCheck;             // A position marking where to check if the player is grounded.
    const float k_GroundedRadius = .15f; // Radius of the overlap circle to determine if grounded
    private bool m_Grounded;            // Whether or not the player is grounded.
    private Animator m_Anim;            // Reference to the player's animator component.
    private Rigidbody2D m_Rigidbody2D;
    private bool m_FacingRight = true;  // For determining which way the player is currently facing.
    RaycastHit2D hitinfo;
    bool moveDirectionRight = false;
    private bool m_Jump;

    [HideInInspector] public float Hp = 2710f;//怪物血量
    public bool m_StartFacingRight = true;//起始面向左右

    private void Awake()
    {
        // Needs children named "GroundCheck" and "Sprite", the latter with an Animator.
        m_GroundCheck = transform.Find("GroundCheck");
        m_Anim = transform.Find("Sprite").GetComponent<Animator>();
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        // Assumes the object starts facing right. One Flip turns it and keeps m_FacingRight in
        // step.
        if (!m_StartFacingRight)
        {
            Flip();
        }
    }

    private void FixedUpdate()
    {
        m_Grounded = false;

        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
        for (int i = 0; i < colliders.Length; i++)
        {
            // Its own collider is skipped so it can't count as its own ground.
            if (colliders[i].gameObject != gameObject)
            {
                m_Grounded = true;
            }
        }
        m_Anim.SetBool("Ground", m_Grounded);

        // Set the vertical animation
        m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);

        if (!m_Grounded)
        {
            // Leaving the ground detaches it from any parent, so it no longer moves with that
            // parent.
            transform.parent = null;
        }

        m_Jump = false;
    }

    public void Move(float move, bool jump)
    {
        // Only control the player if grounded or airControl is turned on
        if (m_Grounded || m_AirControl)
        {
            m_Anim.SetFloat("Speed", Mathf.Abs(move));

            // Sets horizontal speed directly and keeps vertical, e.g. move 0.5 with m_MaxSpeed 10
            // gives 5 units per second.
            m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);

            // If the input is moving the player right and the player is facing left...
            if (move > 0 && !m_FacingRight)
            {
                Flip();
            }
            // Otherwise if the input is moving the player left and the player is facing right...
            else if (move < 0 && m_FacingRight)
            {
                Flip();
            }
        }
        // If the player should jump...
        if (m_Grounded && jump && m_Anim.GetBool("Ground"))
        {
            // Cleared at once so another Move call before the next physics step can't add a second
            // jump force.
            m_Grounded = false;
            m_Anim.SetBool("Ground", false);
            m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
        }
    }

    public void Dead()
    {
        m_Rigidbody2D.velocity = Vector3.zero;
        // Y stays free so the body can still fall.
        m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
    }

    public void Flip()
    {
        // Switch the way the player is labelled as facing.
        m_FacingRight = !m_FacingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        // Scale and m_FacingRight change together. Setting localScale.x elsewhere puts them out of
        // step.
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    public bool GetIsRight()
    {
        return m_FacingRight;
    }
}
