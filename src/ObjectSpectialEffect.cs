using DG.Tweening;
using UnityEngine;

/// <summary>
/// Per-object effect setting: the prefab, its scale, offsets and lastTime, which defaults to 1. The
/// offsets are int, so only whole units are possible.
/// </summary>
public class ObjectSpectialEffect : MonoBehaviour
{
    public GameObject effect;
    public float scale=1f;
    public int offSetX;
    public int offSetY;
    public float lastTime=1;

    // Start is called before the first frame update
    private void Start()
    {
      
    }

    public GameObject getEffect()
    {
        return effect;
    }

    public float getScale()
    {
        return scale;
    }
    
    public int getOffSetX()
    {
        return offSetX;
    }
    
    public int getOffSetY()
    {
        return offSetY;
    }

    public float getLastTime()
    {
        return lastTime;
    }
    

    // Update is called once per frame
    private void Update()
    {
    }
}
