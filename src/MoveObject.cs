/*
 * Plays a scripted chain of relative moves, rotations, scales and pauses on this transform as one
 * DOTween sequence, with an optional audio clip. ActionStart schedules DoStart, which builds the
 * sequence through SetAction. ActionStop kills the sequence and sets stopDelay, so a start still
 * pending does nothing.
 */
using DG.Tweening;
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public bool auto = true;
    public bool loop = true;
    public LoopType loopType;
    public MoveAction[] arrayMove;
    private Sequence moveSeq;
    public float delayAction;
    public AudioClip clip;
    public float delayClip;
    private bool stopDelay;

    // Start is called before the first frame update
    private void Start()
    {
        if (auto)
            ActionStart();
    }


    /// <summary>
    /// Builds a fresh sequence from the actions in order and applies the looping choice. With an
    /// empty array it returns before any looping is set.
    /// </summary>
    private void SetAction(MoveAction[] arrayAction, LoopType loopType, out Sequence moveSeq)
    {
        moveSeq = DOTween.Sequence();
        if (arrayAction.Length == 0)
            return;

        foreach (var item in arrayAction)
            if (item.type == ActionType.Move)
            {
                Tweener tweenItem;
                // A negative time means the duration comes from speed instead. For x=3, y=4, z=0
                // and speed 2, the distance is 5, so the move lasts 2.5 s.
                if (item.time < 0)
                {
                    var totalDistance = Mathf.Sqrt(item.x * item.x + item.y * item.y + item.z * item.z);
                    // Blendable "By" moves add a relative offset, so they can combine with other
                    // tweens on the same transform.
                    tweenItem = transform.DOBlendableLocalMoveBy(new Vector3(item.x, item.y, item.z),
                        totalDistance / item.speed).SetEase(item.ease);
                    moveSeq.Append(tweenItem);
                }
                else if (item.time == 0)
                {
                    tweenItem = transform.DOBlendableLocalMoveBy(new Vector3(item.x, item.y, item.z), item.time).SetEase(item.ease);
                    moveSeq.Append(tweenItem);
                }
                else
                {
                    tweenItem = transform.DOBlendableLocalMoveBy(new Vector3(item.x, item.y, item.z), item.time).SetEase(item.ease);
                    moveSeq.Append(tweenItem);
                }
            }
            else if (item.type == ActionType.Delay)
            {
                moveSeq.AppendInterval(item.time);
            }
            else if (item.type == ActionType.Rotate)
            {
                var tweenItem = transform.DOBlendableLocalRotateBy(new Vector3(item.x, item.y, item.z), item.time,
                    RotateMode.LocalAxisAdd).SetEase(item.ease);
                moveSeq.Append(tweenItem);
            }
            else if (item.type == ActionType.Scale)
            {
                // Unlike the move and rotate steps, this tweens toward an absolute scale rather
                // than by an offset.
                var tweenItem = transform.DOScale(new Vector3(item.x, item.y, item.z), item.time).SetEase(item.ease);

                moveSeq.Append(tweenItem);
            }

        // Passing -1 loops forever using the chosen loopType.
        if (loop)
            moveSeq.SetLoops(-1, loopType);
        else
            moveSeq.SetLoops(1);
    }

    // Update is called once per frame
    private void Update()
    {
    }


    public void ActionStop()
    {
        // Killing with false leaves the transform wherever the tween stopped.
        moveSeq.Kill(false);
        // This stops a DoStart still waiting on Invoke from building the sequence later.
        stopDelay = true;

        if (IsInvoking("PlayClip")) CancelInvoke("PlayClip");
    }


    public void ActionStart()
    {
        if (delayAction != 0)
            Invoke("DoStart", delayAction);
        else
            DoStart();

        // The clip runs on its own timer (delayClip), apart from delayAction.
        if (clip)
        {
            if (delayClip == 0)
                PlayClip();
            else
                Invoke("PlayClip", delayClip);
        }
    }

    private void PlayClip()
    {
        AudioManager.Instance.Play(clip, 1f, false);
    }

    private void DoStart()
    {
        if (!stopDelay)
            SetAction(arrayMove, loopType, out moveSeq);
    }

    /// <summary>
    /// Sets every stored action time to 0 before starting. The array is changed in place, so later
    /// starts also run instantly, and negative-time moves lose their speed-based duration.
    /// </summary>
    public void ActionStartImmidietly()
    {
        foreach (var item in arrayMove) item.time = 0;
        DoStart();
    }
}
