/*
 * While enabled, raises the first child's sprite 100 sorting steps and bobs it 0.1 units up and
 * down every 1.5 s. Disabling kills the tween and restores the saved order, leaving the child
 * where the tween stopped.
 */
using DG.Tweening;
using UnityEngine;

public class PushFloat : MonoBehaviour
{
    Transform sp;
    Tweener action;
    int originalZOrder;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DoAction()
    {

    }

    private void OnEnable()
    {
        sp = transform.GetChild(0);
        originalZOrder = sp.GetComponent<SpriteRenderer>().sortingOrder;
        sp.GetComponent<SpriteRenderer>().sortingOrder = originalZOrder+100;
        action = sp.DOBlendableLocalMoveBy(new Vector2(0f, 0.1f), 1.5f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
    }

    private void OnDisable()
    {
        action.Kill();
        sp.GetComponent<SpriteRenderer>().sortingOrder = originalZOrder;
    }

}
