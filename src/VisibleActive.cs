using UnityEngine;

/// <summary>
/// Activates trigger while this object's sprite or mesh renderer is enabled; it never deactivates
/// it.
/// </summary>
public class VisibleActive : MonoBehaviour
{

    public GameObject trigger;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<SpriteRenderer>() && this.GetComponent<SpriteRenderer>().enabled) {
            trigger.SetActive(true);
        }

        if(this.GetComponent<MeshRenderer>() && this.GetComponent<MeshRenderer>().enabled) {
            trigger.SetActive(true);
        }


    }
}
