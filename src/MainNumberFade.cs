/*
 * Makes a stage number sprite blink forever, fading out over 1 s and back in over 1 s, when its
 * stage is the next one to play. The check runs 0.5 s after Start.
 */
using UnityEngine;
using DG.Tweening;

public class MainNumberFade : MonoBehaviour
{
    SpriteRenderer sr;
    public string stage;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Action",0.5f);
    }

    void Action()
    {
        sr = GetComponent<SpriteRenderer>();
        string maxLevel = GM.Instance.GetMaxLevelFormData();
        // With the saved max level "0", only stage "1" blinks. Otherwise the stage equal to the
        // NextLevel of the max level's info blinks, and every other stage stays still.
        if (maxLevel == "0")
        {
            if (stage == "1")
            {
                Sequence seq = DOTween.Sequence();
                seq.Append(sr.material.DOFade(0f, 1f).SetEase(Ease.Linear));
                seq.Append(sr.material.DOFade(1f, 1f).SetEase(Ease.Linear));
                seq.SetLoops(-1);
            }
        }
        else
        {
            if (stage == GM.Instance.getLevelInfo(maxLevel).NextLevel)
            {
                Sequence seq = DOTween.Sequence();
                seq.Append(sr.material.DOFade(0f, 1f).SetEase(Ease.Linear));
                seq.Append(sr.material.DOFade(1f, 1f).SetEase(Ease.Linear));
                seq.SetLoops(-1);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
