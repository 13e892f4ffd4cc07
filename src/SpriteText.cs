/*
 * Copies the parent renderer's sorting layer and order onto this renderer at start, so both draw
 * in the same slot.
 */
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	void Start()
	{
		Renderer parentRenderer = transform.parent.GetComponent<Renderer>();
		Renderer ownRenderer = GetComponent<Renderer>();
		ownRenderer.sortingLayerID = parentRenderer.sortingLayerID;
		ownRenderer.sortingOrder = parentRenderer.sortingOrder;
	}
}
