using UnityEngine;


/// <summary>
/// On the first trigger entry by a player-tagged collider, calls ActionStart on the MoveObject of
/// every object in actionObjs; started stops later entries from restarting them.
/// </summary>
public class EnemeyStoneStart : MonoBehaviour {

    public GameObject[] actionObjs;
    private bool started;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!started && collision.tag == Pub.STRING_TAG_PLAYER)
        {
            started = true;
            foreach(var g in actionObjs)
            {
                // Each entry must carry a MoveObject.
                g.GetComponent<MoveObject>().ActionStart();
            }
        }
    }
}
