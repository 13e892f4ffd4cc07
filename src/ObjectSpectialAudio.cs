using DG.Tweening;
using UnityEngine;

/// <summary>
/// Per-object sound setting: a clip and its volume, with 1 as full volume.
/// </summary>
public class ObjectSpectialAudio : MonoBehaviour
{
    public AudioClip clip;

    public float vol = 1f;

    // Start is called before the first frame update
    private void Start()
    {
    }

    public AudioClip getClip()
    {
        return clip;
    }

    public float getVol()
    {
        return vol;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
