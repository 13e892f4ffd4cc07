using DG.Tweening;
using UnityEngine;

/// <summary>
/// Marker component that only stores which Direction this pipe exit faces.
/// </summary>
public class OutPipeDirection : MonoBehaviour
{
    public Direction direction;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
