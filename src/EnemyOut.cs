using UnityEngine;
using DG.Tweening;

public class EnemyOut : MonoBehaviour
{
    public bool isDown;

    /// <summary>
    /// Moves the object 1 unit over this many seconds at a constant speed. The move is blendable,
    /// so it adds to any other tweens on the same object.
    /// </summary>
    public float time = 3f;

    // Start is called before the first frame update
    void Start()
    {
        if (!isDown)
        {
            this.transform.DOBlendableLocalMoveBy(new Vector3(0, 1, 0), time).SetEase(Ease.Linear);
        }
        else
        {
            this.transform.DOBlendableLocalMoveBy(new Vector3(0, -1, 0), time).SetEase(Ease.Linear);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Speak()
    {

    }
}
