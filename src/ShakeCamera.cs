using UnityEngine;

/// <summary>
/// Enabling it is its whole interface: it shakes the object it is on for shakeTime seconds, puts it
/// back where it was and disables itself, so that the next enable shakes again.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float shakeTime = 0.5f;
    public float shakeAmount = 0.2f;

    private Vector3 origin;
    private float timeLeft;

    void OnEnable()
    {
        origin = transform.localPosition;
        timeLeft = shakeTime;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeAmount;
        }
        else
        {
            transform.localPosition = origin;
            enabled = false;
        }
    }
}
