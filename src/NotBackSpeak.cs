using UnityEngine;

/// <summary>
/// Shows the can't-go-back bubble and tip on first player contact, but only once exlaimationBox
/// sits below y 7.65.
/// </summary>
public class NotBackSpeak : MonoBehaviour
{
    public GameObject speakMan;
    public GameObject exlaimationBox;
    public GameObject tip;
    private bool spoken;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == Pub.STRING_TAG_PLAYER && !spoken) {
            // spoken is set only inside this check, so an early touch with the box high can be
            // followed by a later one that speaks.
            if (exlaimationBox.transform.position.y < 7.65) {
                spoken = true;
                GM.Instance.Speak(speakMan, BubbleKey.BubbleCanNotBack, 400, 49, true, 15f, 50, 50);
                tip.GetComponent<MoveObject>().ActionStart();
            }
        }
    }
}
