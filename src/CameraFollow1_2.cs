/*
 * Steers the CameraScript on this camera from the player's position each frame, choosing vertical
 * limits by which horizontal band the player's x falls in. The bands do not overlap, so at most
 * one band block writes per frame, and some bands also check the player's y to choose between a
 * raised floor and a lower or free one. CameraDisable and CameralFollowDisable end this control by
 * destroying this component, and CameralFollowDisable also restores the fall-back and floor values
 * this script changes.
 */
using UnityEngine;

public class CameraFollow1_2 : MonoBehaviour
{
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // CameraDisable destroys CameraScript, and this check keeps the GetComponent calls below
        // from failing once it is gone.
        if (this.GetComponent<CameraScript>() == null) {
            return;
        }

        if (player.transform.position.x > 14f)
        {
            // Only ever cleared here and never set back to true; CameralFollowDisable sets it back
            // after removing this component.
            this.GetComponent<CameraScript>().m_FallBack = false;
        }

        if (player.transform.position.x <= 54.5) {
            this.GetComponent<CameraScript>().m_LimitY = true;
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
        }

        // Example: with the player at x=56 and y=7, the floor is first set to 8, then dropped back
        // to 3.49 in the same frame because y is under 8.
        if (player.transform.position.x > 54.5 && player.transform.position.x <= 58.5) {
            this.GetComponent<CameraScript>().m_LimitY = true;
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 8f;

            if (player.transform.position.y < 8f) {
                this.GetComponent<CameraScript>().m_LimitY = true;
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
            }
        }

        if (player.transform.position.x > 58.5 && player.transform.position.x <= 62.9) {

            if (player.transform.position.y > 6f) {
                // Turning the y limit off changes only m_MaxHeight, so m_LimitYMinHeight keeps
                // whatever value the last band set.
                this.GetComponent<CameraScript>().m_LimitY = false;
                this.GetComponent<CameraScript>().m_MaxHeight = 8f;
            } else {
                this.GetComponent<CameraScript>().m_LimitY = true;
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
            }

        }

        if (player.transform.position.x > 62.9 && player.transform.position.x <= 83.5) {
            this.GetComponent<CameraScript>().m_LimitY = true;
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
        }

        if (player.transform.position.x > 83.5 && player.transform.position.x <= 86.5) {
            this.GetComponent<CameraScript>().m_LimitY = true;
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 8f;

            if (player.transform.position.y < 6f) {
                this.GetComponent<CameraScript>().m_LimitY = true;
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
            }
        }

        if (player.transform.position.x > 86.5 && player.transform.position.x <= 91.9) {

            if (player.transform.position.y > 7f) {
                this.GetComponent<CameraScript>().m_LimitY = false;
                this.GetComponent<CameraScript>().m_MaxHeight = 8f;
            } else {
                this.GetComponent<CameraScript>().m_LimitY = true;
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
            }

        }

        if (player.transform.position.x > 91.9 && player.transform.position.x <= 118.5)
        {
            this.GetComponent<CameraScript>().m_LimitY = true;
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;
        }

        // Past 118.5 the max and min heights are both 7.8, which pins the camera's vertical range
        // to a single value.
        if (player.transform.position.x > 118.5) {
            this.GetComponent<CameraScript>().m_LimitY = true;
            this.GetComponent<CameraScript>().m_MaxHeight = 7.8f;
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 7.8f;
        }

    }
}
