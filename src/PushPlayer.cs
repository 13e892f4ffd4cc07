/*
 * Moves a player one unit for each W, A, S or D press and pushes chains of blocks ahead of it.
 * Update asks Push whether the step is possible. Push raycasts in moveDirection, recurses through
 * push-tagged blocks and tweens each one that can move, and calls Look when another enabled player
 * is in the way. Every enabled PushPlayer reads the same keys in its own Update, so several
 * players step together, and PushBlock.IsMoving keeps a block from being moved twice in one step.
 */
using UnityEngine;
using DG.Tweening;
using System.Diagnostics;

public class PushPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    string originalTag;

    bool isMoving;
    RaycastHit2D hitinfo;
    RaycastHit2D[] hitinfos;
    /// <summary>
    /// Update sets this before Push runs, and Look and Push both read it, so a whole recursive
    /// chain checks the same direction.
    /// </summary>
    Vector2 moveDirection;
    GameObject weakEffect;
    AudioClip weakClip;
    void Start()
    {
        weakEffect = Resources.Load("Prefabs/Effect/EffectSmash") as GameObject;
        weakClip = Resources.Load("Audio/glass") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {
        // No new step starts while this object's PushBlock is flagged as moving, or once
        // Pub.g_finish is set.
        if(GetComponent<PushBlock>().IsMoving)
        {
            return;
        }
        if (Pub.g_finish==true)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (Pub.g_pushNew)
            {
                return;
            }
            moveDirection = Vector2.up;
            // Push both decides the step and starts the tweens of every block it shoves, so the
            // player's own tween starts only after them and only when the step is allowed.
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                transform.DOBlendableLocalMoveBy(moveDirection, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }

        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            if (Pub.g_pushNew)
            {
                return;
            }
            moveDirection = Vector2.left;
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                transform.DOBlendableLocalMoveBy(moveDirection, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }
            
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            if (Pub.g_pushNew)
            {
                return;
            }
            moveDirection = Vector2.down;
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                transform.DOBlendableLocalMoveBy(moveDirection, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }
            
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            if (Pub.g_pushNew)
            {
                return;
            }
            moveDirection = Vector2.right;
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                transform.DOBlendableLocalMoveBy(moveDirection, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }
            
        }
        
    }

    /// <summary>
    /// Completion callback of the player's step tween: it calls Condition on the PushGlobal of the
    /// Global object and clears Pub.g_pushTextActiveLock.
    /// </summary>
    void MovingFalse()
    {

        isMoving = false;
        GameObject.Find("Global").GetComponent<PushGlobal>().Condition();
        Pub.g_pushTextActiveLock = false;
    }

    /// <summary>
    /// Reports whether another player in the way will clear the cell. Only the nearest hit within
    /// 0.7 counts: no hit or a non-stop tag passes, and a stop-tagged object passes only if it is
    /// an enabled player whose own path passes, checked recursively. Stop-tagged objects must carry
    /// PushPlayer.
    /// </summary>
    bool Look(GameObject obj)
    {
        hitinfo = Physics2D.Raycast(obj.transform.position, moveDirection, 0.7f);

        if (hitinfo.transform)
        {
            GameObject ahead = hitinfo.transform.gameObject;
            if (ahead.tag == Pub.STRING_TAG_PUSH_STOP)
            {
                if (ahead.GetComponent<PushPlayer>().enabled)
                {
                    if (Look(ahead))
                    {
                        return true;
                    }
                    else
                    {

                        return false;
                    }

                }
                else
                {
                    return false;
                }
            }
            else
            {

                return true;
            }
        }
        else
        {

            return true;
        }
    }


    /// <summary>
    /// Returns whether obj may step in moveDirection, recursively moving push-tagged blocks ahead; the
    /// first hit decides, later hits are skipped.
    /// </summary>
    bool Push(GameObject obj)
    {
        // At 0.7 the ray is shorter than the one-unit step; 2D RaycastAll returns hits ordered by
        // distance, nearest first.
        hitinfos = Physics2D.RaycastAll(obj.transform.position, moveDirection, 0.7f);

        if (hitinfos.Length != 0)
        {
            // The foreach keeps the array it started with, so nested Push calls that reassign
            // hitinfos do not change this loop; each hit is expected to carry PushOpen, which is
            // read without a null check.
            foreach(RaycastHit2D hit in hitinfos)
            {
                GameObject hitObject = hit.transform.gameObject;
                // An enabled player tagged stop is not pushed, because it takes the same step in
                // its own Update; the way counts as clear when Look finds that player's path
                // clear.
                if (hitObject.GetComponent<PushPlayer>() && hitObject.GetComponent<PushPlayer>().enabled
                    && hitObject.tag == Pub.STRING_TAG_PUSH_STOP)
                {
                    if (Look(hitObject))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // An open block against a shut player, or the reverse, lets the step through
                // without moving the block; these two checks read this player's own PushShut and
                // PushOpen, not obj's.
                if (hitObject.GetComponent<PushOpen>().enabled == true &&
                    hitObject.tag == Pub.STRING_TAG_PUSH_PUSH &&
                    GetComponent<PushShut>().enabled == true)
                {
                    return true;
                }
                else if (hitObject.GetComponent<PushShut>().enabled == true &&
                        hitObject.tag == Pub.STRING_TAG_PUSH_PUSH && GetComponent<PushOpen>().enabled == true)
                {

                    return true;
                }
                else if (hitObject.tag == Pub.STRING_TAG_PUSH_PUSH)
                {
                    // The block ahead moves only if its own path is clear, checked recursively, so
                    // the farthest block in a chain starts its tween first.
                    if (Push(hitObject))
                    {

                        // A block already flagged as moving, for example by another player's push
                        // in the same step, is not tweened again but still counts as clear.
                        if (hitObject.GetComponent<PushBlock>().IsMoving) { }
                        else
                        {
                            hitObject.transform.DOBlendableLocalMoveBy(moveDirection, 0.1f).SetEase(Ease.Linear);
                            hitObject.GetComponent<PushBlock>().IsMoving = true;
                        }
                        return true;
                    }
                    else
                    {
                        // When the block cannot move, obj may still enter its cell if one of them
                        // is open and the other shut, or if obj is strong.
                        if (hitObject.gameObject.GetComponent<PushShut>() && hitObject.gameObject.GetComponent<PushShut>().enabled &&
                            obj.gameObject.GetComponent<PushOpen>() && obj.gameObject.GetComponent<PushOpen>().enabled)
                        {
                            return true;
                        }
                        else if (hitObject.gameObject.GetComponent<PushOpen>() && hitObject.gameObject.GetComponent<PushOpen>().enabled &&
                            obj.gameObject.GetComponent<PushShut>() && obj.gameObject.GetComponent<PushShut>().enabled)
                        {
                            return true;
                        }
                        else if (obj.gameObject.GetComponent<PushStrong>() && obj.gameObject.GetComponent<PushStrong>().enabled)
                        {
                            return true;
                        }
                        else if (obj.gameObject.GetComponent<PushWeak>() && obj.gameObject.GetComponent<PushWeak>().enabled)
                        {

                            // A weak obj breaks instead; Destroy takes effect at the end of the
                            // frame, so obj.transform is still valid for the effect, and the step
                            // is refused.
                            Destroy(obj.gameObject);
                            GM.Instance.ShowObjectEffect(weakEffect, obj.transform, 0.55f, 0, 0, 0.55f);
                            AudioManager.Instance.Play(weakClip);
                            GameObject.Find("Global").GetComponent<PushGlobal>().ConditionDelay(0.1f);
                            return false;
                        }
                        else
                        {

                            return false;
                        }

                    }



                }
                else if (hitObject.tag == Pub.STRING_TAG_PUSH_STOP)
                {



                    // A stop-tagged object never moves, so only the open-and-shut pairing or a
                    // strong obj lets obj in, and a weak obj is destroyed as above.
                    if (hitObject.gameObject.GetComponent<PushShut>() && hitObject.gameObject.GetComponent<PushShut>().enabled &&
                            obj.gameObject.GetComponent<PushOpen>() && obj.gameObject.GetComponent<PushOpen>().enabled)
                    {
                        return true;
                    }
                    else if (hitObject.gameObject.GetComponent<PushOpen>() && hitObject.gameObject.GetComponent<PushOpen>().enabled &&
                        obj.gameObject.GetComponent<PushShut>() && obj.gameObject.GetComponent<PushShut>().enabled)
                    {
                        return true;
                    }
                    else if (obj.gameObject.GetComponent<PushStrong>() && obj.gameObject.GetComponent<PushStrong>().enabled)
                    {
                        return true;
                    }
                    else if (obj.gameObject.GetComponent<PushWeak>() && obj.gameObject.GetComponent<PushWeak>().enabled)
                    {
                        UnityEngine.Debug.Log("shizai这里吗" + obj.gameObject.name);
                        Destroy(obj.gameObject);
                        GM.Instance.ShowObjectEffect(weakEffect, obj.transform, 0.55f, 0, 0, 0.55f);

                        AudioManager.Instance.Play(weakClip);
                        GameObject.Find("Global").GetComponent<PushGlobal>().ConditionDelay(0.1f);
                        return false;
                    }
                    else
                    {

                        return false;
                    }
                }
            }
            // No hit decided the step, because every hit was tagged neither push nor stop, so the
            // way counts as clear.
            return true;
        }
        else
        {
            return true;
        }

    }

    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
}
