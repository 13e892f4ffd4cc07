/*
 * Plays two timed fade passes over text and an image. Start schedules Action at 23 s and
 * ActionOther at 40 s through Invoke by method name, so renaming either method silently stops it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VedioLast : MonoBehaviour {
    public GameObject areyou;
    public GameObject convenced;
    public GameObject last;
    public GameObject convencedOther;
	// Use this for initialization
	void Start () {
        Invoke("Action", 23f);
        Invoke("ActionOther", 40f);
        
	}
    void Action()
    {
        // Timeline: 1.25 s fade in, 2 s hold, 1.25 s fade out, 1 s gap, 1.25 s image in, 5 s hold,
        // 1.25 s out, 13 s in total. Started at 23 s, it ends at 36 s, before ActionOther.
        Sequence s = DOTween.Sequence();
        s.Append(convenced.GetComponent<Text>().DOFade(1, 1.25f));
        s.AppendInterval(2.0f);
        s.Append(convenced.GetComponent<Text>().DOFade(0, 1.25f));
        s.AppendInterval(1.0f);
        s.Append(last.GetComponent<Image>().DOFade(1, 1.25f));
        s.AppendInterval(5);
        s.Append(last.GetComponent<Image>().DOFade(0, 1.25f));

        // This 5.5 s sequence runs in parallel with the first, fading the question text in and
        // out.
        Sequence s2 = DOTween.Sequence();
        s2.Append(areyou.GetComponent<Text>().DOFade(1, 1.25f));
        s2.AppendInterval(2.0f);
        s2.Append(areyou.GetComponent<Text>().DOFade(0, 1.25f));
        s2.AppendInterval(1.0f);
    }
    void ActionOther()
    {
        // It uses the same 13 s timing as Action and ends at 53 s, reusing the same last image.
        Sequence s = DOTween.Sequence();
        s.Append(convencedOther.GetComponent<Text>().DOFade(1, 1.25f));
        s.AppendInterval(2.0f);
        s.Append(convencedOther.GetComponent<Text>().DOFade(0, 1.25f));
        s.AppendInterval(1.0f);
        s.Append(last.GetComponent<Image>().DOFade(1, 1.25f));
        s.AppendInterval(5);
        s.Append(last.GetComponent<Image>().DOFade(0, 1.25f));
    }
    // Update is called once per frame
    void Update () {
	}
}
