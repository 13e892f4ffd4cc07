/*
 * Watches the object named "Player" and, the first frame it is dead, calls ActionStop on each
 * active object in arrayObjects and removes any EnemyFollow it carries.
 */
using UnityEngine;

public class BlockStop : MonoBehaviour {

    private GameObject player;
    public GameObject[] arrayObjects;
    private bool objectsStopped;
   
    // Use this for initialization
    void Start () {
        player = GameObject.Find("Player");
    }
	
	// Update is called once per frame
	void Update () {
        if (player == null)
        {
            return;
        }

        if (objectsStopped)
        {
            return;
        }

        if (player != null && player.GetComponent<Player>().IsDead)
        {
            foreach (var g in arrayObjects)
            {
                // Null and inactive entries are skipped, and each active entry must have a
                // MoveObject.
                if (g != null && g.gameObject.activeInHierarchy)
                {
                    g.GetComponent<MoveObject>().ActionStop();
                    if (g.GetComponent<EnemyFollow>())
                    {
                        Destroy(g.GetComponent<EnemyFollow>());
                    }
                }
            }
            // Keeps the stop pass to a single run; later frames return early.
            objectsStopped = true;
        }
	}
}
