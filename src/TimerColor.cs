using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the timer text to a fixed colour once the remaining time drops below a threshold; it never
/// switches back.
/// </summary>
public class TimerColor : MonoBehaviour
{
	public float time;
	public Color color;
	public Timer timer;
	
	private Text text;
	// Use this for initialization
	void Start ()
	{
		if (timer == null)
		{
			timer = GetComponent<Timer> ();
		}
		
		text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Compares strictly less than, so a time of exactly the threshold keeps the old colour.
		if (timer.GetTime() < time)
		{
			text.color = color;
		}
	}
}
