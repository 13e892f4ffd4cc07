using UnityEngine;

public class HpScript : MonoBehaviour
{
    public CharactorHp Hp;

    public GameObject cross;

    public Sprite deadIcon;
    public GameObject icon;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Bar width equals HpValue, so 50 HP gives an x scale of 50.
        transform.GetChild(0).transform.localScale = new Vector2(Hp.HpValue, transform.GetChild(0).transform.localScale.y);

        // Only an exact 0 shows the cross. OppsiteBoss.Hurt clamps to 0, and IconStep sets it to
        // 0.
        if(transform.GetChild(0).transform.localScale.x == 0)
        {
            cross.SetActive(true);
            if (deadIcon)
            {
                icon.GetComponent<SpriteRenderer>().sprite = deadIcon;
            }
        }
    }
}
