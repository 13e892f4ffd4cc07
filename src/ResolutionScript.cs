using UnityEngine;


/// <summary>
/// 分辨率 60Frame
/// </summary>
public class ResolutionScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Only a target; platforms with vsync enabled may ignore it.
        Application.targetFrameRate = 60;

        GM.Instance.loadConfig();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
