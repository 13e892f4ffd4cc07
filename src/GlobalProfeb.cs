using UnityEngine;

/// <summary>
/// Holds a reference to a bubble object set in the inspector; it has no behaviour of its own.
/// </summary>
public class GlobalProfeb : MonoBehaviour
{
    public GameObject profebBubble;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
