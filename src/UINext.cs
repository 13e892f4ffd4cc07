/*
 * Pops the next panel in by scaling it to 1 over 0.3 s with OutBack, after caching seven child
 * objects by name. Find(...).gameObject throws if any named child is missing, which stops Start
 * before the tween starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// 下一个UI
/// </summary>
public class UINext : MonoBehaviour
{
    // UI控件
    GameObject ImageNext;
    GameObject TextNext;
    GameObject TextNextNumber;
    GameObject TextNextNumberValue;
    GameObject TextValue;
    GameObject TextNumberValue;
    GameObject TextNumberValuePlus;

    void Start()
    {
        InitPara();

        // dotween动画
        transform
            .DOScale(1, 0.3f)
            .SetEase(Ease.OutBack);

    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitPara()
    {
        ImageNext = transform.Find("ImageNext").gameObject;
        TextNext = transform.Find("TextNext").gameObject;
        TextNextNumber = transform.Find("TextNextNumber").gameObject;
        TextNextNumberValue = transform.Find("TextNextNumberValue").gameObject;
        TextValue = transform.Find("TextValue").gameObject;
        TextNumberValue = transform.Find("TextNumberValue").gameObject;
        TextNumberValuePlus = transform.Find("TextNumberValuePlus").gameObject;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 下一个界面
    /// </summary>
    private void Next()
    {
        // Loads Main directly with SceneManager, without the GM transition used by the other
        // panels.
        SceneManager.LoadScene("Main");
    }
}
