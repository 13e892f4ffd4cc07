/*
 * Plays a purely visual 3-2-1-"fight" countdown 0.5 s after start. Each number moves 1000 units
 * along local z over 0.5 s, holds for 0.5 s and is destroyed. The fight image then moves, holds,
 * fades while doubling in scale, and is destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FightTextScript : MonoBehaviour
{
    public GameObject number1;
    public GameObject number2;
    public GameObject number3;
    public GameObject fight;
    public GameObject k;
    public GameObject o;

    public GameObject player;
    public GameObject boss;

    void Start()
    {
        Invoke("Wait", 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// One DOTween sequence chains the steps, so each Destroy callback runs only after its own
    /// tween and pause. The whole run lasts 4.5 s: three 1 s steps plus 1.5 s for the fight text.
    /// </summary>
    void Wait()
    {
        DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
        seq.Append(number3.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() => {
            Destroy(number3);
        });

        seq.Append(number2.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            Destroy(number2);
        });

        seq.Append(number1.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            Destroy(number1);
        });

        seq.Append(fight.GetComponent<RectTransform>().DOBlendableLocalMoveBy(new Vector3(0, 0, 1000), 0.5f));
        seq.AppendInterval(0.5f);
        seq.Append(fight.GetComponent<Image>().DOFade(0, 0.5f));
        seq.Join(fight.GetComponent<RectTransform>().DOScale(2, 0.5f));

        seq.AppendCallback(() =>
        {
            Destroy(fight);
        });
    }
}
