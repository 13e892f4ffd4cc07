using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides its own object at start unless Pub.g_hack is set; once hidden it is never shown again by
/// this script.
/// </summary>
public class HackShow : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (!Pub.g_hack)
            gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
