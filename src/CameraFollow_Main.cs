using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sets the main map camera limits by area. cameFromLeftColumn records whether the player reached
/// the upper area from the left column, which is x at most 12.5.
/// </summary>
public class CameraFollow_Main : MonoBehaviour
{
    public GameObject player;

    private int maxLevel;

    private bool cameFromLeftColumn = true;
    private bool active;

    // Start is called before the first frame update
    void Start()
    {
        if(player == null)
        {
            player = GameObject.Find("Player");
        }

        //速度赋值成7
        Invoke("MoveSpeed",1.5f);

        //摄像头初始化数值
        Invoke("InitCamera", 0.01f);

        // This throws if the stored max level is not an integer string.
        maxLevel = int.Parse(GM.Instance.GetMaxLevelFormData());       
    }

    void MoveSpeed()
    {
        this.GetComponent<CameraScript>().m_MoveSpeed = 7f;
    }

    /// <summary>
    /// Runs once, after a short delay, to set limits that match the spawn point. Until it finishes,
    /// Update does nothing.
    /// </summary>
    void InitCamera()
    {
        if (this.GetComponent<CameraScript>() == null)
        {
            return;
        }

        if (this.player.transform.position.x <= 12.5f)
        {
            cameFromLeftColumn = true;
            if (this.player.transform.position.y > 11)
            {
                // The upper left area is unlocked at level 16 and above. Below that, the earlier
                // limit is kept.
                if (maxLevel >= 16)
                {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 16;
                }
            }
            else
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 4f;
            }
        }
        else if (player.transform.position.y > 11.5)
        {
            if (player.transform.position.x <= 32.3f)
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 16f;
            }
            else
            {
                if (player.transform.position.y > 22)
                {
                    // The 23 limit applies only when gravity is pointing down; otherwise the limit
                    // stays as it was.
                    if (Pub.g_gravityDown)
                    {
                        this.GetComponent<CameraScript>().m_LimitYMinHeight = 23f;
                    }
                }
                else
                {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 16f;
                }
            }
            if (player.transform.position.y > 22)
            {
                this.GetComponent<CameraScript>().m_MaxWidth = 66.9f;
            }
            else
            {
                this.GetComponent<CameraScript>().m_MaxWidth = 42f;
            }
        }
        else
        {
            cameFromLeftColumn = false;
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 4f;
        }
        // The threshold here is 11.5, while Update uses 11.
        Debug.Log("看看这时候的flag" + cameFromLeftColumn);


        active = true;
    }

    // Update is called once per frame
    void Update() {
        if (this.GetComponent<CameraScript>() == null)
        {
            return;
        }

        if (!active)
        {
            return;
        }
        
       
        if (this.player.transform.position.x <= 12.5f)
        {
            cameFromLeftColumn = true;
            if (this.player.transform.position.y > 11)
            {
                if (maxLevel >= 16)
                {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 16;
                }
            }
            else
            {
                this.GetComponent<CameraScript>().m_LimitYMinHeight = 4f;
            }
            this.GetComponent<CameraScript>().m_MaxWidth = 66.9f;
        }
        else if(player.transform.position.y > 11)
        {
            if (player.transform.position.x <= 32.3f)
            {
                // The width and height only snap when the player came from the left column, and
                // only once the camera is no more than 1 unit beyond the new edge, so the view
                // does not jump.
                if (cameFromLeftColumn)
                {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 16f;
                }
            }
            else
            {
                if (player.transform.position.y > 22 && Pub.g_gravityDown)
                {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 23f;
                }
            }
            if (cameFromLeftColumn)
            {
                if (player.transform.position.y > 22)
                {
                    if(this.transform.position.x - 66.9f < 1f)
                    {
                        this.GetComponent<CameraScript>().m_MaxWidth = 66.9f;
                    }
                    
                }
                else
                {
                    if (this.transform.position.x - 42f < 1f)
                    {
                        this.GetComponent<CameraScript>().m_MaxWidth = 42f;
                    }
                    
                }
            }
            
        }
        else
        {
            // Entering the lower right area clears cameFromLeftColumn, so later upward moves there
            // leave the limits alone.
            cameFromLeftColumn = false;
        }
    }
}
