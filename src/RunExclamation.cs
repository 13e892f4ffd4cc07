/*
 * Makes the object hop and squash in a loop: every 1.2 seconds it jumps 2 units in place over one
 * second, squashes for 0.1 seconds and recovers for 0.1.
 */
using DG.Tweening;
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

    private void Action()
    {
        Sequence jumpSeq = DOTween.Sequence();
        Sequence sinkSeq = DOTween.Sequence();
        Sequence widenSeq = DOTween.Sequence();


        jumpSeq.Append(transform.DOLocalJump(new Vector2(transform.localPosition.x, transform.localPosition.y), 2, 1, 1).SetEase(Ease.Linear));

        jumpSeq.Append(transform.DOScaleY(0.23f, 0.1f));

        jumpSeq.AppendCallback(() => {
        });

        // The one-second waits line the sink and widen steps up with the squash, so Y shrinks to
        // 0.23, X grows to 1.5 and the object drops 0.4 together.
        sinkSeq.AppendInterval(1f);
        sinkSeq.Append(transform.DOBlendableLocalMoveBy(new Vector3(0, -0.4f, 0), 0.1f));

        widenSeq.AppendInterval(1f);
        widenSeq.Append(transform.DOScaleX(1.5f, 0.1f));

        jumpSeq.Append(transform.DOScaleY(1, 0.1f));
        sinkSeq.Append(transform.DOBlendableLocalMoveBy(new Vector3(0, 0.4f, 0), 0.1f));
        widenSeq.Append(transform.DOScaleX(1, 0.1f));


        jumpSeq.SetLoops(1);
        sinkSeq.SetLoops(1);
        widenSeq.SetLoops(1);


        // The 1.2-second repeat equals the sequences' total length, so each cycle starts as the
        // last ends.
        Invoke("Action", 1.2f);
    }
}
