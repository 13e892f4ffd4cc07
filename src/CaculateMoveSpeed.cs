using UnityEngine;

//计算移动速度 采用物理帧数
public class CaculateMoveSpeed : MonoBehaviour
{

    private Vector3 m_pos;
    private Vector3 m_lastPos;
    public Vector2 m_velocity;
    // Use this for initialization
    void Start()
    {
        m_pos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        m_lastPos = m_pos;
        m_pos = gameObject.transform.position;
        // Velocity over the last physics step; the first step measures from the spawn position.
        m_velocity = (m_pos - m_lastPos) / Time.fixedDeltaTime;
    }
}
