using UnityEngine;

public class NoteScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = new Vector3(1, 1, 1) * AudioListener.volume;
    }

    // Update is called once per frame
    void Update()
    {
        // Rescaled every frame so notes track volume changes; at volume 0 they shrink to nothing.
        transform.localScale = new Vector3(1, 1, 1) * AudioListener.volume;
    }
}
