using UnityEngine;

public class SpriteText : MonoBehaviour
{
	void Start()
	{
		// Copies the parent renderer's sorting so this text draws in the same layer and order as
		// the parent.
		Renderer r3d = transform.parent.GetComponent<Renderer>();
		Renderer r2d = GetComponent<Renderer>();
		r2d.sortingLayerID = r3d.sortingLayerID;
		r2d.sortingOrder = r3d.sortingOrder;
	}
}
