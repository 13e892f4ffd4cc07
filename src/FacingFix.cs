/*
 * Each frame turns this object to face the same way as the object named "Boss": its x scale
 * becomes positive when the boss faces right and negative otherwise, and its size is kept.
 */
using UnityEngine;

public class FacingFix : MonoBehaviour
{
    private OppsiteBoss boss;
 
    void Start()
    {
        boss = GameObject.Find("Boss").GetComponent<OppsiteBoss>();
    }

    private void Update()
    {
        if (boss.IsRight())
        {
            transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else
        {
            transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x) * -1, transform.localScale.y);
        }
    }
}
