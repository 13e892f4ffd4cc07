using UnityEngine;

/// <summary>
/// On first player contact, removes the band-based follower and restores fallback and the 3.49
/// height floor.
/// </summary>
public class CameralFollowDisable : MonoBehaviour
{
    public GameObject cameraObj;
    private bool followerRemoved;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == Pub.STRING_TAG_PLAYER && !followerRemoved) {
            followerRemoved = true;
            Destroy(cameraObj.GetComponent<CameraFollow1_2>());
            //调整回去
            cameraObj.GetComponent<CameraScript>().m_FallBack = true;
            cameraObj.GetComponent<CameraScript>().m_LimitYMinHeight = 3.49f;


        }
    }
}
