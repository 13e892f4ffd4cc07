/*
 * Counts a level's time down and shows the remaining seconds to one decimal in a UI Text or, when
 * is3d is set, a TextMesh. At zero it stops counting. If "Global" has a TankGlobal and
 * Pub.g_finish is false, it marks the level finished and calls Defeat 0.5 s later. It also calls
 * Success on the camera's CameraScript1_16 when one is present, and it can play zeroClip. Stop and
 * Restart pause and resume the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
//通关计时类，是倒计时脚本

public class Timer : MonoBehaviour
{
	/// <summary>
	/// Remaining seconds; Update decrements this field directly, so it is both the setting and the
	/// running state.
	/// </summary>
	public float timeTotle = 10;
	private int hour, minute, second, millisecond;
	/// <summary>
	/// timesUp is set once at zero and never cleared here, so SetTime after expiry does not resume
	/// the countdown.
	/// </summary>
	private bool timesUp, isStop;
	private UnityEngine.UI.Text text_Time;
    private TextMesh text_Time_3d;
    public bool is3d;
    public bool zeroAudio;//倒计时结束是否拥有结束效果
    public AudioClip zeroClip;
	// Use this for initialization
	void Start ()
	{
        if (is3d)
            text_Time_3d = GetComponent<TextMesh>();
        else
		    text_Time = GetComponent<UnityEngine.UI.Text>();
    }
	private void Defeat()
	{
		GM.Instance.DefeatDialog ();
	}
	// Update is called once per frame
	void Update ()
	{
		if (timesUp)
			return;

		if (isStop)
			return;

		timeTotle -= Time.deltaTime;
		if (timeTotle < 0)
		{
			timeTotle = 0;
			timesUp=true;
            // Checking Pub.g_finish keeps a defeat from being raised after the level has already
            // ended.
            if (GameObject.Find("Global").GetComponent<TankGlobal>() != null&&Pub.g_finish==false)
            {
                Pub.g_finish = true;
                Invoke("Defeat", 0.5f);
            }
            if (GameObject.Find("Camera").GetComponent<CameraScript1_16>() != null)
				GameObject.Find("Camera").GetComponent<CameraScript1_16>().Success();
			if (zeroAudio)
			{
				AudioManager.Instance.Play(zeroClip,1,false);
			}
		}

		// Both parts are truncated, not rounded: 7.38 gives second 7 and millisecond 3, shown as
		// "7.3". At expiry both are 0.
		second = (int)timeTotle;
		millisecond = (int)((timeTotle - (int)timeTotle) * 10);
        if (is3d)
            text_Time_3d.text = string.Format("{0:D1}.{1:D1}", second, millisecond);
        else
		    text_Time.text =string.Format("{0:D1}.{1:D1}",second,millisecond);
	}

	/// <summary>
	/// Clears neither isStop nor timesUp.
	/// </summary>
	public void SetTime(float t)
	{
		timeTotle = t; 
	}

	public float GetTime()
	{
		return timeTotle;
	}

	public void Stop()
	{
		isStop = true;
	}

	public void Restart()
	{
		isStop = false;
	}

}
