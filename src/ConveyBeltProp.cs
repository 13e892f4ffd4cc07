using UnityEngine;

/// <summary>
/// The one speed value read by the bars and flow textures two levels below.
/// </summary>
public class ConveyBeltProp : MonoBehaviour {
    public float speed = 1;


	// Use this for initialization
	void Start () {

	}

    // Update is called once per frame
    void Update()
    {

    }
}
