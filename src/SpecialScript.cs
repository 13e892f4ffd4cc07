/*
 * If saved data holds special Index, destroys this object, first spawning insteadProfeb at its
 * position and rotation when one is set.
 */
using UnityEngine;

public class SpecialScript : MonoBehaviour
{
	public int Index;
	public GameObject insteadProfeb;

	void Start()
	{
		if ( GM.Instance.getSpecialIfExistFromData( Index ) )
		{
			if ( insteadProfeb )
			{
				Instantiate( insteadProfeb, transform.position, transform.rotation );
			}
			Destroy( gameObject );
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
