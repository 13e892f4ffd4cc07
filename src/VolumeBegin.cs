using UnityEngine;

public class VolumeBegin : MonoBehaviour
{
    // Start is called before the first frame update
    void Awake()
    {
        // Volume below 0.5 is raised to 0.5 on Awake and saved as a string under "data_volume".
        if (AudioListener.volume < 0.5)
        {
            AudioListener.volume = 0.5f;
            PlayerPrefs.SetString("data_volume", AudioListener.volume.ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
