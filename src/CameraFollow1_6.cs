/*
 * Sets the CameraScript vertical limits every frame from the player's position and the heights of
 * two exclamation boxes, and turns on killZone 0.5 seconds after Start. At x up to 33, and while
 * Pub.g_save is false, the minimum height is 14.5 when both boxes are above y 10.5 and 3.491
 * otherwise. Past x 33 it follows the player's height: below 10.5 it is 3.491, from 10.5 to under
 * 14 it is 6.8 with m_FallBack and m_MoveForward on, and from 14 up it is 14.5 with both off.
 * m_MaxHeight stays 14.5 in every case.
 */
using UnityEngine;

public class CameraFollow1_6 : MonoBehaviour
{
    public GameObject player;
    public GameObject exclaminationBox1;
    public GameObject exclaminationBox2;
    public GameObject killZone;

    // Use this for initialization
    void Start()
    {
        Invoke("KillZoneStart",0.5f);
    }

    private void KillZoneStart()
    {
        Debug.Log("设置有效");
        killZone.SetActive(true);

    }
    // Update is called once per frame
    void Update()
    {
        if (GetComponent<CameraScript>() == null)
        {
            return;
        }
        // When Pub.g_save is set, this block is skipped, so at x up to 33 the limits keep their
        // last values. x exactly 33 falls here, not in the next block.
        if (player.transform.position.x <= 33f&&!Pub.g_save)
        {     
            if (exclaminationBox1.transform.position.y > 10.5 && exclaminationBox2.transform.position.y > 10.5)
            {
                GetComponent<CameraScript>().m_MaxHeight = 14.5f;
                GetComponent<CameraScript>().m_LimitY = true;
                GetComponent<CameraScript>().m_LimitYMinHeight = 14.5f;

            }           
            else
            {
                    GetComponent<CameraScript>().m_MaxHeight = 14.5f;
                    GetComponent<CameraScript>().m_LimitY = true;
                    GetComponent<CameraScript>().m_LimitYMinHeight = 3.491f;
            }
        }

        if (player.transform.position.x > 33)
        {
            // This band leaves m_FallBack and m_MoveForward as they were; for example, a player at
            // (40, 12) gets a minimum of 6.8 with both flags on.
            if (player.transform.position.y < 10.5)
            {
                GetComponent<CameraScript>().m_MaxHeight = 14.5f;
                GetComponent<CameraScript>().m_LimitY = true;
                GetComponent<CameraScript>().m_LimitYMinHeight = 3.491f;
            }

            if (player.transform.position.y >= 10.5 && player.transform.position.y < 14)
            {
                GetComponent<CameraScript>().m_MaxHeight = 14.5f;
                GetComponent<CameraScript>().m_LimitY = true;
                GetComponent<CameraScript>().m_LimitYMinHeight = 6.8f;
                GetComponent<CameraScript>().m_FallBack = true;
                GetComponent<CameraScript>().m_MoveForward = true;
            }
            else if (player.transform.position.y >= 14)
            {
                GetComponent<CameraScript>().m_MaxHeight = 14.5f;
                GetComponent<CameraScript>().m_LimitY = true;
                GetComponent<CameraScript>().m_LimitYMinHeight = 14.5f;
                GetComponent<CameraScript>().m_FallBack = false;
                GetComponent<CameraScript>().m_MoveForward = false;
            }
        }
    }
}
