/*
 * Animates a sprite by stepping through one of four per-direction lists with InvokeRepeating every
 * interval seconds. TankPlayer calls ResetAnim every frame a direction key is held.
 * directionLocked lets only the first of those calls switch the list and restart the cycle. Stop
 * clears the lock and cancels the cycle, leaving the last frame on screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class TankPlayerAnim : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer image;
    public List<Sprite> animationSpritesRight = new List<Sprite>();
    public List<Sprite> animationSpritesLeft = new List<Sprite>();
    public List<Sprite> animationSpritesUp = new List<Sprite>();
    public List<Sprite> animationSpritesDown = new List<Sprite>();

    public float interval = 0.1f;

    public List<Sprite> currentList = new List<Sprite>();


    // Start is called before the first frame update
    void Start()
    {
        // The up animation starts right away, before any input, and runs until the first Stop.
        currentList = animationSpritesUp;

        PlayAnimation();
    }

    private bool directionLocked;

    private int index = 0;



    public void PlayAnimation()
    {

        // If no renderer is assigned, it falls back to the SpriteRenderer on this GameObject.
        if (image == null)
        {
            image = GetComponent<SpriteRenderer>();
        }

        InvokeRepeating("Play", 0, interval);

    }

    public void ResetAnim(Vector2 direction)
    {
        if (!directionLocked)
        {
            if (direction == Vector2.right)
            {
                currentList = animationSpritesRight;
            }
            else if (direction == Vector2.left)
            {
                currentList = animationSpritesLeft;
            }
            else if (direction == Vector2.up)
            {
                currentList = animationSpritesUp;
            }
            else if (direction == Vector2.down)
            {
                currentList = animationSpritesDown;
            }

            // A new direction always restarts at its first frame.
            index = 0;
            directionLocked = true;

            if (IsInvoking("Play"))
            {
                CancelInvoke("Play");
            }

            InvokeRepeating("Play", 0, interval);
        }
    }

    void Play()
    {
        // Wraps around: with 4 sprites the index runs 0 to 3, then 4 resets to 0. The current list
        // must not be empty.
        if (index > currentList.Count - 1)
        {
            index = 0;
        }

        image.sprite = currentList[index];
        index++;
    }

    public void Stop()
    {
        directionLocked = false;
        if (IsInvoking("Play"))
        {
            CancelInvoke("Play");
        }
    }
}
