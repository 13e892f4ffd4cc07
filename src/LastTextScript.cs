/*
 * Plays the ending text as a chain of DOTween fades, then lets any key press record the level,
 * unlock its achievement and load the Select scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LastTextScript : MonoBehaviour {

	public GameObject textOver,textOverEng,textThank,textThankEng,textExit;
	bool canExit = false;
	// Start is called before the first frame update
	void Start () {
		Sequence textAnim = DOTween.Sequence ();
		textAnim.Append (textOver.GetComponent<Text> ().DOFade (1f, 1.5f));
		textAnim.AppendInterval (5f);
		textAnim.Append (textOver.GetComponent<Text> ().DOFade (0f, 1.5f));
		textAnim.AppendInterval (1f);
		textAnim.Append (textThank.GetComponent<Text> ().DOFade (1f, 1.5f));
		textAnim.AppendInterval (5f);
		// The fades and pauses before this add up to 1.5+5+1.5+1+1.5+5 = 15.5 s, so the exit
		// prompt starts here and input is accepted one second later, at about 16.5 s.
		textAnim.AppendCallback (() => {
			Sequence seq = DOTween.Sequence();
			seq.Append(textExit.GetComponent<Text>().DOFade(1f,1f).SetEase(Ease.Linear));
			seq.Append(textExit.GetComponent<Text>().DOFade(0f,1f).SetEase(Ease.Linear));
			// A loop count of -1 makes the prompt fade in and out without end, two seconds per
			// cycle.
			seq.SetLoops(-1);
		});
		textAnim.AppendInterval (1f);
		textAnim.AppendCallback (() => {
			canExit = true;
		});

		// For "english" the main texts are moved to the local origin; for any other language the
		// English texts fade on the same schedule alongside them, with no callbacks of their own.
		if (Pub.g_curLanguage == "english") {
			textOver.transform.localPosition = Vector3.zero;
			textThank.transform.localPosition = Vector3.zero;
		} else {
			Sequence englishTextAnim = DOTween.Sequence ();
			englishTextAnim.Append (textOverEng.GetComponent<Text> ().DOFade (1f, 1.5f));
			englishTextAnim.AppendInterval (5f);
			englishTextAnim.Append (textOverEng.GetComponent<Text> ().DOFade (0f, 1.5f));
			englishTextAnim.AppendInterval (1f);
			englishTextAnim.Append (textThankEng.GetComponent<Text> ().DOFade (1f, 1.5f));
			englishTextAnim.AppendInterval (5f);

		}



	}

	// Update is called once per frame
	void Update () {
		if(canExit && Input.anyKeyDown)
		{
			GM.Instance.UpdateDataMaxLevel(Pub.g_currentLevel);
			GM.Instance.UnlockArchievementByLevel(Pub.g_currentLevel);
			Pub.g_newLevelAnim=true;
			Pub.g_mainIsGravityDown=true;
			SceneManager.LoadScene("Select");
			// Clearing canExit keeps further key presses from repeating the save and the scene
			// load.
			canExit = false;
		}
	}
	void OnDestroy ()
	{
		Destroy(GameObject.Find("Bgm"));
	}
}
