/*
 * Holds a sprite list and a frame interval for each of four facings. On a call to UpdateDirection
 * it restarts the AnimScript on the same object with the set for the given direction.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class PushDirection : MonoBehaviour
{
    public List<Sprite> animationSpritesRight = new List<Sprite>();
    public float intervalRight = 0.5f;

    public List<Sprite> animationSpritesLeft = new List<Sprite>();
    public float intervalLeft = 0.5f;

    public List<Sprite> animationSpritesUp = new List<Sprite>();
    public float intervalUp = 0.5f;

    public List<Sprite> animationSpritesDown = new List<Sprite>();
    public float intervalDown = 0.5f;

    Vector2 direction;
    AnimScript anim;
    GameObject temp;

    // Start is called before the first frame update
    void Start()
    {
        // Fetched again in UpdateDirection if it is still unset, because PushBlock can call that
        // method when Start has not yet run.
        anim = GetComponent<AnimScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateDirection(Vector2 dir)
    {
        if (!anim)
        {
            anim = GetComponent<AnimScript>();
        }
        // Only exact unit axis vectors match, and an empty list leaves the running animation
        // unchanged.
        if (dir == Vector2.right)
        {
            if (animationSpritesRight.Count > 0)
            {
                anim.ResetAnim(animationSpritesRight, intervalRight);
                return;
            }
        }
        else if (dir == Vector2.left)
        {
            if (animationSpritesLeft.Count > 0)
            {
                anim.ResetAnim(animationSpritesLeft, intervalLeft);
                return;
            }
        }
        else if (dir == Vector2.up)
        {
            if (animationSpritesUp.Count > 0)
            {
                anim.ResetAnim(animationSpritesUp, intervalUp);
                return;
            }
        }
        else if (dir == Vector2.down)
        {
            if (animationSpritesDown.Count > 0)
            {
                anim.ResetAnim(animationSpritesDown, intervalDown);
                return;
            }
        }
    }
}
