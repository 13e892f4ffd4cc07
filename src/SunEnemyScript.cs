using UnityEngine;

/// <summary>
/// Once enemy reaches x 77 or more, removes this object's EnemyFollow and enables its MoveObject
/// and PunchFly, then destroys PunchFly 1.5 seconds later. followStopped makes the switch happen
/// only once.
/// </summary>
public class SunEnemyScript : MonoBehaviour {

    public GameObject enemy;
    private bool followStopped;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (followStopped)
        {
            return;
        }
        if (enemy.transform.position.x >= 77)
        {
            Destroy(gameObject.GetComponent<EnemyFollow>());
            gameObject.GetComponent<MoveObject>().enabled = true;
            gameObject.GetComponent<PunchFly>().enabled = true;
            // PunchFly stays enabled for a 1.5-second window before PunchFlyEnable destroys it.
            Invoke("PunchFlyEnable",1.5f);
            followStopped = true;
        }
    }

    void PunchFlyEnable()
    {
        Destroy(gameObject.GetComponent<PunchFly>());
    }
}
