using UnityEngine;

/// <summary>
/// Holds only the direction a pipe trigger allows; IntoPipe reads it on trigger entry.
/// </summary>
public class IntoPipeDirection: MonoBehaviour {


    public Direction direction;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
