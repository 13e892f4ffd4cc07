/*
 * Cycles a SpriteRenderer through a sprite list. Play runs repeatedly every interval seconds,
 * starting from Start. ResetAnim swaps the list and the interval, and restarts the timer only when
 * it is already running.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimScript : MonoBehaviour
{
    public List<Sprite> animationSprites = new List<Sprite>();
    public float interval = 0.5f;
    [SerializeField]
    private SpriteRenderer image;
    private int index;

    private void Start()
    {
        PlayAnimation();
    }

    public void PlayAnimation()
    {
        if (image == null)
        {
            image = GetComponent<SpriteRenderer>();
        }

        InvokeRepeating("Play", 0f, interval);
    }

    public void ResetAnim(List<Sprite> list, float time)
    {
        animationSprites = list;
        interval = time;
        index = 0;
        //不能重复PLAY
        if (IsInvoking("Play"))
        {
            // The old schedule keeps the old interval, so it is cancelled and started again with
            // the new one.
            CancelInvoke("Play");
            InvokeRepeating("Play", 0f, interval);
        }
    }

    void Play()
    {
        // Wraps after the last sprite: with 3 sprites, index 3 goes back to 0, so frames run
        // 0,1,2,0.
        if (index > animationSprites.Count - 1)
        {
            index = 0;
        }
        image.sprite = animationSprites[index];
        index++;
    }
}
