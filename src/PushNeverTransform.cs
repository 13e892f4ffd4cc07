using DG.Tweening;
using UnityEngine;

/// <summary>
/// Marker component. When it is enabled, PushBlock ignores Transform and TransformToText.
/// </summary>
public class PushNeverTransform : MonoBehaviour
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
