/*
 * Adjusts the CameraScript limits on this camera every frame from the player's position, but only
 * once the arrow object is above y 2. Past x 21.5 the maximum width becomes 90, and the player's
 * height picks a 13-unit band that sets the lowest camera height. Start falls back to the object
 * named Player when no player is assigned.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollow_Achievement : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Only its world y is read, as the gate in Update.
    /// </summary>
    public GameObject arrow;
    // Start is called before the first frame update
    void Start()
    {
        if (player == null)
        {
            player = GameObject.Find("Player");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // CameraScript is looked up each time it is used, so without one on this object no limit
        // is ever changed.
        if(this.GetComponent<CameraScript>() == null)
        {
            return;
        }
        
        if(this.arrow.transform.position.y > 2f)
        {
            if (this.player.transform.position.x > 21.5f)
            {
                // The width is only ever raised here; moving back left of 21.5 does not restore
                // the earlier value.
                this.GetComponent<CameraScript>().m_MaxWidth = 90;
            }

            // Each band is (13k, 13k + 13] and sets a floor of 13k + 4. For example, y = 30 falls
            // in (26, 39] with k = 2, giving 30, while y = 13 exactly falls in the lower band and
            // gives 4. At y of 0 or below, or above 221, no branch matches, so the floor keeps its
            // last value.
            if (this.player.transform.position.y>0 && player.transform.position.y <= 13)                   //0-13
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 4;
            }
            else if (this.player.transform.position.y > 13 && player.transform.position.y <= 26)           //  13-26 
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 17;
            }
            else if (this.player.transform.position.y > 26 && player.transform.position.y <= 39)            // 26-39
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 30;
            }
            else if (this.player.transform.position.y > 39 && player.transform.position.y <= 52)            // 39-52
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 43;
            }
            else if (this.player.transform.position.y > 52 && player.transform.position.y <= 65)            // 52-65
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 56;
            }
            else if (this.player.transform.position.y > 65 && player.transform.position.y <= 78)            // 65-78
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 69;
            }
            else if (this.player.transform.position.y > 78 && player.transform.position.y <= 91)            // 78-91
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 82;
            }
            else if (this.player.transform.position.y > 91 && player.transform.position.y <= 104)           // 91-104
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 95;
            }
            else if (this.player.transform.position.y > 104 && player.transform.position.y <= 117)          // 104-117
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 108;
            }
            else if (this.player.transform.position.y > 117 && player.transform.position.y <= 130)          // 117-130
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 121;
            }
            else if (this.player.transform.position.y > 130 && player.transform.position.y <= 143)          // 130-143
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 134;
            }
            else if (this.player.transform.position.y > 143 && player.transform.position.y <= 156)          // 143-156
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 147;
            }
            else if (this.player.transform.position.y > 156 && player.transform.position.y <= 169)          // 156-169
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 160;
            }
            else if (this.player.transform.position.y > 169 && player.transform.position.y <= 182)          // 169-182
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 173;
            }
            else if (this.player.transform.position.y > 182 && player.transform.position.y <= 195)          // 182-195
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 186;
            }
            else if (this.player.transform.position.y > 195 && player.transform.position.y <= 208)          // 195-208
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 199;
            }
            else if (this.player.transform.position.y > 208 && player.transform.position.y <= 221)          // 208-221
            {
                // The highest band ends at 221, and its floor of 212 is 13 × 16 + 4.
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 212;
            }

        }
        

    }
}
