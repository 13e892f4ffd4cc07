using UnityEngine;

/// <summary>
/// Marker trait: only its enabled state is read, by PushHot.
/// </summary>
public class PushMelt : MonoBehaviour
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
