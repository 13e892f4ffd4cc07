using UnityEngine;

/// <summary>
/// Follow camera on the object named "Camera". Each frame while enabled it moves toward the player:
/// x kept within m_MinWidth..m_MaxWidth, y kept at or below m_MaxHeight and, while m_LimitY, at or
/// above m_LimitYMinHeight. With m_FallBack false it never moves back left, and with m_MoveForward
/// false it never moves on to the right. Disabled, it leaves the camera where the tweens put it and
/// follows on from there once enabled again.
/// </summary>
public class CameraScript : MonoBehaviour
{
    // Zero snaps to the target. Otherwise each frame closes deltaTime × speed of the gap.
    public float m_MoveSpeed = 5f;
    public float m_MinWidth = 0f;
    public float m_MaxWidth = 1000f;
    public bool m_FallBack = true;
    public bool m_MoveForward = true;
    public bool m_LimitY = false;
    public float m_LimitYMinHeight = 0f;
    public float m_MaxHeight = 1000f;

    private GameObject player;

    void Update()
    {
        if (player == null)
        {
            player = GameObject.Find(Pub.STRING_TAG_PLAYER);
            if (player == null)
            {
                return;
            }
        }

        Vector3 pos = transform.position;
        float x = Mathf.Max(m_MinWidth, player.transform.position.x);
        if (x > m_MaxWidth)
        {
            x = m_MaxWidth;
        }
        if (!m_FallBack && x < pos.x)
        {
            x = pos.x;
        }
        if (!m_MoveForward && x > pos.x)
        {
            x = pos.x;
        }

        float y = player.transform.position.y;
        if (m_LimitY)
        {
            y = Mathf.Max(m_LimitYMinHeight, y);
        }
        if (y > m_MaxHeight)
        {
            y = m_MaxHeight;
        }

        Vector3 target = new Vector3(x, y, pos.z);
        if (m_MoveSpeed == 0)
        {
            transform.position = target;
        }
        else
        {
            transform.position = Vector3.Lerp(pos, target, Time.deltaTime * m_MoveSpeed);
        }
    }
}
