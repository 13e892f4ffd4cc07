using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EffectUIScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Scales to 1 over 0.25 seconds, and OutBack overshoots before settling.
        transform.DOScale(1, 0.25f).SetEase(Ease.OutBack);

        var sequence = DOTween.Sequence();

        sequence.Append(
          transform.DOScale(1, 0.25f).SetEase(Ease.OutBack)
        );
    }

    // Update is called once per frame
    void Update()
    {

    }
}
