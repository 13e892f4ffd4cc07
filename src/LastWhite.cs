using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 全白
/// </summary>
public class LastWhite : MonoBehaviour
{
    public GameObject screen;
    private bool fadeStarted = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // fadeStarted makes the half-second wait and 1.25 s fade start once, the first frame the
        // screen rises above y = 0.
        if (screen.transform.position.y > 0 && !fadeStarted)
        {
            Sequence s = DOTween.Sequence();
            s.AppendInterval(0.5f);
            s.Append(GetComponent<Image>().DOFade(1f, 1.25f));
            fadeStarted = true;
        }
    }
}
