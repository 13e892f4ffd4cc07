/*
 * Drops the finish flag out of reach, once only, when the player gets far enough to the right of a
 * marker on screen.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class FlyFinish : MonoBehaviour
{
    public GameObject finish;
    private int width;
    private GameObject player;
    private bool finishDropped;

    public GameObject pos;

    public GameObject trueFinish;

    private AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        clip = (AudioClip)Resources.Load("Audio/trip4");
    }

    // Update is called once per frame
    void Update()
    {
        if (finishDropped) {
            return;
        }
        // Compares screen-space x. The margin scales 150 pixels from a 1920-wide reference using
        // integer math; for example, a width of 1280 gives 640 - 100 = 540 pixels.
        if (Camera.main.WorldToScreenPoint(player.transform.position).x 
            - Camera.main.WorldToScreenPoint(pos.transform.position).x > (Screen.width / 2 - 150 * Screen.width / 1920)) {
            finishDropped = true;
            finish.transform.DOBlendableLocalMoveBy(new Vector3(0, -30, 0), 1f).SetEase(Ease.Linear);
            trueFinish.transform.DOBlendableLocalMoveBy(new Vector3(-1, 0, 0), 0.01f);
            AudioManager.Instance.Play(clip, 1f);

        }
    }
}
