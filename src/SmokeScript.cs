using DG.Tweening;
using UnityEngine;

/// <summary>
/// Every 2.5 seconds, starting at once, spawns a copy of profeb at this position. Each copy scales
/// to 1 and drifts by (1, 4) with OutSine over 5 seconds, and after a 4-second wait its material
/// fades to alpha 0 over 1 second.
/// </summary>
public class SmokeScript : MonoBehaviour {

    public GameObject profeb;

    // Use this for initialization
    void Start () {
        InvokeRepeating("Smoke", 0f, 2.5f);
    }

    private void Smoke()
    {
        GameObject smoke = Instantiate(profeb, transform.position, new Quaternion());
        smoke.transform.DOScale(1, 5);
        smoke.transform.DOBlendableLocalMoveBy(new Vector3(1, 4), 5).SetEase(Ease.OutSine);
        Sequence s = DOTween.Sequence();
        s.AppendInterval(4);
        s.Append(smoke.GetComponent<SpriteRenderer>().material.DOFade(0, 1));
        s.SetLoops(1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
