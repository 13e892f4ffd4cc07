using UnityEngine;

/// <summary>
/// Marker only: enabled while this word belongs to an applied sentence.
/// </summary>
public class PushUsing : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
