using UnityEngine;

public class ShowUIKey : MonoBehaviour {
	public GameObject UIKey;  // Start is called before the first frame update
	void Start () {
		// The key icon reflects the key state only at scene start.
		UIKey.SetActive(Pub.g_key);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
