using UnityEngine;
using UnityEngine.UI;

public class MailErrorText : MonoBehaviour
{
    private Text label;
    // Start is called before the first frame update
    void Start()
    {
        label = this.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // A zero x scale on the parent means the panel is closed, so the old message is cleared
        // before the panel reopens.
        if(this.transform.parent.localScale.x == 0)
        {
            label.text = "";
        }
    }
}
