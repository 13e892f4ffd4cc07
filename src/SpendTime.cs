using UnityEngine;

public class SpendTime : MonoBehaviour
{
	private float spendTime;
	private bool flag = true;

	void Start()
	{
		// Resumes from the stored total; float.Parse throws if the stored string is not a number.
		spendTime = float.Parse( GM.Instance.GetSpendTimeFromData() );
		flag = true;
	}

	void Update()
	{
		if ( flag )
		{
			spendTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Saves on both destroy and quit so time is kept across scene changes and on exit; the flag
	/// stops further counting.
	/// </summary>
	void OnDestroy()
	{
		GM.Instance.UpdateDataSpendTime( spendTime.ToString() );
		flag = false;
	}

	void OnApplicationQuit()
	{
		GM.Instance.UpdateDataSpendTime( spendTime.ToString() );
		flag = false;
	}
}
