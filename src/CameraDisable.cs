using UnityEngine;

/// <summary>
/// On first player contact, removes both camera scripts so the camera stops where it is.
/// </summary>
public class CameraDisable : MonoBehaviour
{
    public GameObject cameraObj;
    private bool followStopped;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == Pub.STRING_TAG_PLAYER && !followStopped) {
            followStopped = true;
            Destroy(cameraObj.GetComponent<CameraFollow1_2>());
            Destroy(cameraObj.GetComponent<CameraScript>());
        }
    }
}
