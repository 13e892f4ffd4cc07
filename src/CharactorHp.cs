using UnityEngine;

public class CharactorHp : MonoBehaviour
{
    /// <summary>
    /// HpScript uses this value directly as the bar's x scale, so 100 means a scale of 100.
    /// </summary>
    public int HpValue = 100; 


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
