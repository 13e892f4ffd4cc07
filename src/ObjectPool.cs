using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps collected objects by name, so that CreateObject reuses one of them before it instantiates
/// the prefab again.
/// </summary>
public class ObjectPool : MonoSingleton<ObjectPool>
{
    private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

    public GameObject CreateObject(string name, GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> list;
        if (pool.TryGetValue(name, out list))
        {
            // Objects destroyed since they were collected (by a scene load) are dropped.
            list.RemoveAll(o => o == null);
            if (list.Count > 0)
            {
                GameObject obj = list[0];
                list.RemoveAt(0);
                obj.transform.position = position;
                obj.transform.rotation = rotation;
                obj.SetActive(true);
                return obj;
            }
        }
        GameObject created = Instantiate(prefab, position, rotation);
        created.name = name;
        return created;
    }

    public void CollectObject(GameObject obj)
    {
        obj.SetActive(false);
        if (!pool.ContainsKey(obj.name))
        {
            pool[obj.name] = new List<GameObject>();
        }
        pool[obj.name].Add(obj);
    }
}
