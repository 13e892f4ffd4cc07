/*
 * Keeps the first instance alive across scene loads and destroys any later duplicates.
 */
using UnityEngine;

public class NotDelete : MonoBehaviour
{
    public static NotDelete Instance;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
