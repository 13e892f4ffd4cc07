using UnityEngine;

public class CameraFollow1_9 : MonoBehaviour {

    public GameObject player;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (GetComponent<CameraScript>() == null)
        {
            
            return;
        }
    }
}
