using UnityEngine;

public class IntervalChange : MonoBehaviour
{
    public GameObject boss;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// On the first player entry, notes spawn every 0.5 s, 5 at a time. Removing this component
    /// means it fires once.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == Pub.STRING_TAG_PLAYER)
        {
            boss.GetComponent<BossMusic>().interval = 0.5f;
            boss.GetComponent<BossMusic>().number = 5;
            Destroy(this);
        }
    }
}
