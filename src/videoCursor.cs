using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class videoCursor : MonoBehaviour {

	// Use this for initialization

    void Start()
    {
        // The cursor stays hidden for the video and comes back when this object is destroyed.
        Cursor.visible = false;
    }
	// Update is called once per frame
	void Update () {
	}
    void OnDestroy()
    {
        Cursor.visible = true;
    }
}
