/*
 * Shows the Steam user ID and Pub.g_hackNumber in the child texts ID and Number, and F10 shows or
 * hides both.
 */
using UnityEngine;
using Steamworks;

public class DebugInfo : MonoBehaviour
{
    private GameObject Id;
    private GameObject returnNumber;

    // Start is called before the first frame update
    void Start()
    {
        Id = transform.Find("ID").gameObject;
        returnNumber = transform.Find("Number").gameObject;

        if (SteamManager.Initialized)
        {
            // Without an initialized Steam client, the ID text keeps its existing content.
            Id.GetComponent<UnityEngine.UI.Text>().text = SteamUser.GetSteamID().m_SteamID.ToString();
        }

        // The number is read only once, at Start.
        returnNumber.GetComponent<UnityEngine.UI.Text>().text = Pub.g_hackNumber.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F10))
        {
            // Each child toggles from its own state, so if only one was hidden, the two stay out
            // of step.
            Id.SetActive(!Id.activeInHierarchy);
            returnNumber.SetActive(!returnNumber.activeInHierarchy);
        }
    }
}
