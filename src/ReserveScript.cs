using UnityEngine;

public class ReserveScript : MonoBehaviour {

    public GameObject rotate;
    public GameObject plantform;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Starts the rotation and removes the platform at the same moment.
    /// </summary>
    public void Action()
    {
        rotate.GetComponent<MoveObject>().ActionStart();
        plantform.SetActive(false);
    }
}
