using UnityEngine;

/// <summary>
/// Marker trait: only its enabled state is read when checking open against shut.
/// </summary>
public class PushOpen : MonoBehaviour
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
