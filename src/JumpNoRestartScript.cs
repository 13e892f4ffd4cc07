using UnityEngine;

public class JumpNoRestartScript : MonoBehaviour {

    public GameObject no;

	// Use this for initialization
	void Start () {
        // When restarting from a save, the "no" object goes back to the spot it held last time.
        if (Pub.g_save)
        {
            no.transform.localPosition = Pub.g_lastNoLoc;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Stored every frame so the latest spot survives a reload.
        Pub.g_lastNoLoc = no.transform.localPosition;
	}
}
