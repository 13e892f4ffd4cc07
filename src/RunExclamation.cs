using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class RunExclamation : MonoBehaviour
{
    private AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Action", 1);
        clip = Resources.Load<AudioClip>("Audio/bounce");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Squash and stretch: a 2-unit hop over 1 s, then for 0.1 s y squashes to 0.23, x widens to
    /// 1.5 and the sprite sinks 0.4, then all restore over 0.1 s.
    /// </summary>
    private void Action()
    {
        Sequence seq = DOTween.Sequence();
        Sequence seq2 = DOTween.Sequence();
        Sequence seq4 = DOTween.Sequence();


        Sequence seq1 = transform.DOLocalJump(new Vector2(transform.localPosition.x, transform.localPosition.y), 2, 1, 1).SetEase(Ease.Linear);
        seq.Append(seq1);

        TweenerCore<Vector3, Vector3, VectorOptions> tween2 = transform.DOScaleY(0.23f, 0.1f);
        seq.Append(tween2);

        seq.AppendCallback(() => {
        });

        // seq2 and seq4 wait 1 s so they run alongside the squash after the hop.
        seq2.AppendInterval(1f);
        Tweener tween4 = transform.DOBlendableLocalMoveBy(new Vector3(0, -0.4f, 0), 0.1f);
        seq2.Append(tween4);

        seq4.AppendInterval(1f);
        TweenerCore<Vector3, Vector3, VectorOptions> tween5 = transform.DOScaleX(1.5f, 0.1f);
        seq4.Append(tween5);

        TweenerCore<Vector3, Vector3, VectorOptions> tween3 = transform.DOScaleY(1, 0.1f);
        Tweener tween7 = transform.DOBlendableLocalMoveBy(new Vector3(0, 0.4f, 0), 0.1f);
        TweenerCore<Vector3, Vector3, VectorOptions> tween6 = transform.DOScaleX(1, 0.1f);

        seq.Append(tween3);
        seq2.Append(tween7);
        seq4.Append(tween6);


        seq.SetLoops(1);
        seq2.SetLoops(1);
        seq4.SetLoops(1);


        // 1.2 s is the full cycle (1 + 0.1 + 0.1), so the next hop starts as this one ends.
        Invoke("Action", 1.2f);
    }
}
