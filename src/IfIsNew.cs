/*
 * Sets up the intro depending on Pub.g_isNew. A new player gets the intro objects, the show set, a
 * fading bgm text, a delayed speech bubble and a blinking sprite; a returning player gets all of
 * these hidden and notShow shown. DeathAction, called from elsewhere, plays the closing routine:
 * two objects start their MoveObject action, bubbles follow at 0.5 and 1.5 seconds, and the bgm
 * text slides away at 2.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IfIsNew : MonoBehaviour
{
    public Image bgmText;

    public GameObject go;
    public GameObject hide;
    public GameObject bg;
    public GameObject GoMan;

    GameObject player;

    public GameObject[] show;
    public GameObject[] notShow;


    void Start()
    {
        if (Pub.g_isNew)
        {
            bgmText.gameObject.SetActive(false);
            var seq = DOTween.Sequence();
            // The zero-length fade makes the text transparent first. It then fades in from 1 to
            // 1.5 seconds, holds for ten seconds, and fades out from 11.5 to 12 seconds.
            seq.Append(bgmText.DOFade(0f, 0f).SetEase(Ease.Linear));
            seq.AppendInterval(1f);
            seq.Append(bgmText.DOFade(1f, 0.5f).SetEase(Ease.Linear));
            seq.AppendInterval(10f);
            seq.Append(bgmText.DOFade(0f, 0.5f).SetEase(Ease.Linear));

            go.SetActive(true);
            hide.SetActive(true);
            GoMan.SetActive(true);
            bg.SetActive(true);

            Sequence speakSeq = DOTween.Sequence();
            speakSeq.AppendInterval(1.5f);
            speakSeq.AppendCallback(() =>
            {
                GM.Instance.Speak(GoMan, BubbleKey.BubbleStart, 250, 50, true, 4, 100, 0);

                Sequence blinkSeq = DOTween.Sequence();
                blinkSeq.Append(go.transform.GetChild(0).GetComponent<SpriteRenderer>().material.DOFade(0f, 0.5f).SetEase(Ease.Linear));
                // SetLoops applies to blinkSeq as a whole, so the one-second fade out and back in
                // repeats five times.
                blinkSeq.Append(go.transform.GetChild(0).GetComponent<SpriteRenderer>().material.DOFade(1f, 0.5f).SetEase(Ease.Linear)).SetLoops(5);
            });

            // show and notShow take opposite states in the two branches, so each array is visible
            // in exactly one case.
            foreach (GameObject o in show)
            {
                o.SetActive(true);
            }
            foreach (GameObject o in notShow)
            {
                o.SetActive(false);
            }
        }
        else
        {
            bgmText.gameObject.SetActive(false);
            go.SetActive(false);
            hide.SetActive(false);
            GoMan.SetActive(false);
            bg.SetActive(false);
            foreach (GameObject o in show)
            {
                o.SetActive(false);
            }
            foreach (GameObject o in notShow)
            {
                o.SetActive(true);
            }
        }

        player = GameObject.Find("Player");
    }

    public void DeathAction()
    {
        go.GetComponent<MoveObject>().ActionStart();
        hide.GetComponent<MoveObject>().ActionStart();
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            GM.Instance.Speak(GoMan, BubbleKey.BubbleOver, 250, 50, false, 100, 50, 0);
        });
        seq.AppendInterval(1);
        seq.AppendCallback(() =>
        {
            GM.Instance.Speak(hide, BubbleKey.BubbleOverYes, 150, 50, false, 100, 0, 0);
        });
        seq.AppendInterval(1);
        seq.AppendCallback(() =>
        {
            bgmText.transform.DOBlendableLocalMoveBy(new Vector2(1500, 0), 0.5f).SetEase(Ease.InBack);
        });
    }

    void Update()
    {

    }
}
