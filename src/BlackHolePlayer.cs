using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BlackHolePlayer : MonoBehaviour
{
    private bool active;

    // Start is called before the first frame update
    void Start()
    {
        // The 1.9-second delay keeps a player already overlapping at spawn from being removed.
        // OnTriggerEnter2D does not fire again for an overlap that already exists.
        Invoke("Active", 1.9f);
    }

    void Active()
    {
        this.active = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (active && collision.tag == Pub.STRING_TAG_PLAYER)
        {
            //删除
            collision.transform.DOScale(0, 0.3f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                collision.gameObject.SetActive(false);
            });
        }
    }
}
