using UnityEngine;

/// <summary>
/// Holds an Inspector-set value. The property wraps the field with no checks.
/// </summary>
public class EffectScale : MonoBehaviour
{
    [SerializeField]
    private float value;
    public float Value 
    { 
        get
        {
            return value;
        }

        set
        {
            this.value = value;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
