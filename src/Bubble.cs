/*
 * Shows a speech bubble that follows a target each frame, placed at the target's screen position
 * plus an offset. Init sets the text, the sizes and the offset, and scales the offset from a
 * 1920x1080 layout to the current screen. It then pops the bubble in with a short scale tween and
 * destroys it after lastTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using static Pub;
using DG.Tweening;
using System;

[Serializable]
//气泡信息
public class BubbleInfo
{
    public BubbleKey key;
    public string text;
    public bool speak;
    public int width;
    public int height;
    public bool flip;
    public float lastTime = 5f;
    public int offsetX = 50;
    public int offsetY = 50;
}

public class Bubble : MonoBehaviour
{

    public GameObject target;//角色信息
    public int offsetX = 50;
    public int offsetY = 50;
    [Space]
    public Text text;//显示的文字
    public Image bordor;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //气泡跟随角色
        if (target)
        {
            Vector2 viewPos = Camera.main.WorldToScreenPoint(target.transform.position);
            transform.position = viewPos + new Vector2(offsetX, offsetY);
        }

    }

    public void Init(GameObject speaker, string what, int w, int h, bool flip, float lastTime, int offsetX, int offsetY)
    {
        this.offsetX = offsetX;
        this.offsetY = offsetY;
        text.text = what;
        target = speaker;
        if (flip)
        {
            bordor.GetComponent<RectTransform>().localScale = new Vector2(-1, 1);

            // Example: w 200 and offsetX 50 give -200-50-100 = -350, placing the bubble left of
            // the target.
            this.offsetX = -w - this.offsetX - 100;//如果翻转 则水平反转 右边是目标+offsetX 所以当气泡的左边是目标时 要多减100来分开
        }

        //根据分辨率对偏移进行修正
        this.offsetX = Screen.width * this.offsetX / 1920;
        this.offsetY = Screen.height * this.offsetY / 1080;

        text.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);

        //图片在文字基础上，左右总共大50，上下总共大100
        bordor.GetComponent<RectTransform>().sizeDelta = new Vector2(w + 50, h + 100);
        //气泡自动消失
        Invoke("Destory", lastTime);

        #region 气泡效果

        Sequence seq = DOTween.Sequence();
        // Starts at scale 0, grows to 1.1, then settles at 1 over 0.2 seconds.
        seq.Append(transform.DOScale(0f, 0f)).
            Append(transform.DOScale(1.1f, 0.1f).SetEase(Ease.Linear)).
            Append(transform.DOScale(1, 0.1f).SetEase(Ease.Linear)).
            SetLoops(1);
        #endregion
    }

    void Destory()
    {
        Destroy(gameObject);
    }
}
