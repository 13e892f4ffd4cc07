using UnityEngine;

public class EffectUIFixed : MonoBehaviour
{
    Vector3 original;
    // Use this for initialization
    void Start()
    {
        // Reads the UI position as a screen point and re-projects it each frame, so the element
        // stays on that world spot.
        original = Camera.main.ScreenToWorldPoint(transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos;
        pos = Camera.main.WorldToScreenPoint(original);
        transform.position = pos;
    }
}
