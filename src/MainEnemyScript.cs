using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainEnemyScript : MonoBehaviour
{
    public GameObject restartLoc;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Touching this object does nothing here, and restartLoc is not read.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
