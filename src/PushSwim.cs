using UnityEngine;
using DG.Tweening;

/// <summary>
/// Marker rule for swimming. PushSink checks whether it is enabled so a swimming piece is spared.
/// </summary>
public class PushSwim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DoAction()
    {
    }
}
