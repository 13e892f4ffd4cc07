using UnityEngine;

public class NotOffset : MonoBehaviour {

    public float x, y, z;

	// Use this for initialization
	void Start () {
        // The fixed local position is applied before MoveObject is enabled 0.1 s later, so the
        // movement starts from it.
        transform.localPosition = new Vector3(x, y, z);
        Invoke("T",0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void T()
    {
        GetComponent<MoveObject>().enabled = true;
    }
}
