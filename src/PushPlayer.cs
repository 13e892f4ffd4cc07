using UnityEngine;
using DG.Tweening;
using System.Diagnostics;

/// <summary>
/// Reads WASD and moves this block one cell if Push allows it; multiple player blocks each run this
/// independently.
/// </summary>
public class PushPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    string originalTag;

    bool isMoving;
    RaycastHit2D hitinfo;
    RaycastHit2D[] hitinfos;
    Vector2 direct;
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
        // Ignores input while this block is still tweening a step, so moves never overlap.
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
            direct = Vector2.up;
            // Push decides legality and also moves the chain of pushed blocks ahead of this one.
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                // The 0.1 s linear tween moves exactly one unit; MovingFalse runs afterwards to
                // evaluate rules.
                transform.DOBlendableLocalMoveBy(direct, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }

        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            if (Pub.g_pushNew)
            {
                return;
            }
            direct = Vector2.left;
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                transform.DOBlendableLocalMoveBy(direct, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }
            
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            if (Pub.g_pushNew)
            {
                return;
            }
            direct = Vector2.down;
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                transform.DOBlendableLocalMoveBy(direct, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }
            
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            if (Pub.g_pushNew)
            {
                return;
            }
            direct = Vector2.right;
            if (Push(gameObject))
            {
                isMoving = true;
                GetComponent<PushBlock>().IsMoving = true;
                transform.DOBlendableLocalMoveBy(direct, 0.1f).SetEase(Ease.Linear)
                    .OnComplete(MovingFalse);
            }
            
        }
        
    }

    /// <summary>
    /// Called on step end; PushBlock.IsMoving is not cleared here, so it must be reset elsewhere
    /// for input to resume.
    /// </summary>
    void MovingFalse()
    {

        isMoving = false;
        // Requires an object named Global with PushGlobal in the scene.
        GameObject.Find("Global").GetComponent<PushGlobal>().Condition();
        Pub.g_pushTextActiveLock = false;
    }

    /// <summary>
    /// Follows a line of stop-tagged player blocks; true if the last in line has open space or a
    /// non-stop object ahead.
    /// </summary>
    bool Look(GameObject obj)
    {
        // The 0.7 ray length reaches only the adjacent cell at one unit spacing.
        hitinfo = Physics2D.Raycast(obj.transform.position, direct, 0.7f);

        if (hitinfo.transform)
        {
            GameObject temp = hitinfo.transform.gameObject;
            if (temp.tag == Pub.STRING_TAG_PUSH_STOP)
            {
                if (temp.GetComponent<PushPlayer>().enabled)
                {
                    if (Look(temp))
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
    /// Returns whether obj may step in direct, recursively moving push-tagged blocks ahead; the
    /// first hit decides, later hits are skipped.
    /// </summary>
    bool Push(GameObject obj)
    {
        // RaycastAll from obj's centre can also report obj's own collider among the hits.
        hitinfos = Physics2D.RaycastAll(obj.transform.position, direct, 0.7f);

        if (hitinfos.Length != 0)
        {
            foreach(RaycastHit2D temp in hitinfos)
            {
                GameObject temp_go = temp.transform.gameObject;
                // Another player block that is stop-tagged is handled by Look, so players move in
                // step rather than being pushed.
                if (temp_go.GetComponent<PushPlayer>() && temp_go.GetComponent<PushPlayer>().enabled
                    && temp_go.tag == Pub.STRING_TAG_PUSH_STOP)
                {
                    if (Look(temp_go))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Open meeting shut lets the mover through; this branch compares the mover, not
                // obj, so it applies to the whole chain.
                if (temp_go.GetComponent<PushOpen>().enabled == true &&
                    temp_go.tag == Pub.STRING_TAG_PUSH_PUSH &&
                    GetComponent<PushShut>().enabled == true)
                {
                    return true;
                }
                else if (temp_go.GetComponent<PushShut>().enabled == true &&
                        temp_go.tag == Pub.STRING_TAG_PUSH_PUSH && GetComponent<PushOpen>().enabled == true)
                {

                    return true;
                }
                else if (temp_go.tag == Pub.STRING_TAG_PUSH_PUSH)
                {
                    // Depth-first: the farthest block is tested and moved first, so no block
                    // starts moving into an occupied cell.
                    if (Push(temp_go))
                    {

                        // Skips a block already moving this step so it is not tweened twice.
                        if (temp_go.GetComponent<PushBlock>().IsMoving) { }
                        else
                        {
                            temp_go.transform.DOBlendableLocalMoveBy(direct, 0.1f).SetEase(Ease.Linear);
                            temp_go.GetComponent<PushBlock>().IsMoving = true;
                        }
                        return true;
                    }
                    else
                    {
                        if (temp_go.gameObject.GetComponent<PushShut>() && temp_go.gameObject.GetComponent<PushShut>().enabled &&
                            obj.gameObject.GetComponent<PushOpen>() && obj.gameObject.GetComponent<PushOpen>().enabled)
                        {
                            return true;
                        }
                        else if (temp_go.gameObject.GetComponent<PushOpen>() && temp_go.gameObject.GetComponent<PushOpen>().enabled &&
                            obj.gameObject.GetComponent<PushShut>() && obj.gameObject.GetComponent<PushShut>().enabled)
                        {
                            return true;
                        }
                        else if (obj.gameObject.GetComponent<PushStrong>() && obj.gameObject.GetComponent<PushStrong>().enabled)
                        {
                            // A strong block that cannot push onward still reports success, so it
                            // overlaps the blocked cell.
                            return true;
                        }
                        else if (obj.gameObject.GetComponent<PushWeak>() && obj.gameObject.GetComponent<PushWeak>().enabled)
                        {

                            // A weak block that is blocked breaks instead of moving, and rules are
                            // re-evaluated after 0.1 s.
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
                else if (temp_go.tag == Pub.STRING_TAG_PUSH_STOP)
                {



                    if (temp_go.gameObject.GetComponent<PushShut>() && temp_go.gameObject.GetComponent<PushShut>().enabled &&
                            obj.gameObject.GetComponent<PushOpen>() && obj.gameObject.GetComponent<PushOpen>().enabled)
                    {
                        return true;
                    }
                    else if (temp_go.gameObject.GetComponent<PushOpen>() && temp_go.gameObject.GetComponent<PushOpen>().enabled &&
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
