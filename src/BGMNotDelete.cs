/*
 * Keeps the first instance across scene loads and destroys any later copy, so only one stays.
 */
using UnityEngine;

public class BGMNotDelete : MonoBehaviour
{
    public static BGMNotDelete Instance;

    // Use this for initialization
    void Awake()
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
