/*
 * Keeps a running play-time total. It loads the total from saved data as text, adds each frame's
 * delta time, and writes it back as text when the object is destroyed or the application quits.
 */
using UnityEngine;

public class SpendTime : MonoBehaviour
{
	private float spendTime;
	private bool counting = true;

	void Start()
	{
		spendTime = float.Parse( GM.Instance.GetSpendTimeFromData() );
		counting = true;
	}

	void Update()
	{
		if ( counting )
		{
			spendTime += Time.deltaTime;
		}
	}

	void OnDestroy()
	{
		GM.Instance.UpdateDataSpendTime( spendTime.ToString() );
		counting = false;
	}

	void OnApplicationQuit()
	{
		GM.Instance.UpdateDataSpendTime( spendTime.ToString() );
		counting = false;
	}
}
