/*
 * Gives each subclass T one shared instance. Instance finds an existing T in the scene or creates
 * a GameObject carrying one. Awake claims the empty slot, and quitting clears it.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;

                if (instance == null)
                    instance = new GameObject(typeof(T).ToString(), typeof(T)).GetComponent<T>();
            }
            return instance;
        }
    }


    private void Awake()
    {
        if (instance == null)
            instance = this as T;
    }

    private void OnApplicationQuit()
    {
        instance = null;
    }
}
