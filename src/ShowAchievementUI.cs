using UnityEngine;
using UnityEngine.UI;

public class ShowAchievementUI : MonoBehaviour
{
    public GameObject achievement;
    public GameObject mask;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collider starts the UI, not only the player, and the player is stopped each time.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        this.achievement.GetComponent<MoveObject>().ActionStart();
        this.mask.GetComponent<MoveObject>().ActionStart();
        player.GetComponent<Player>().Stop(true);

    }
}
