using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIWinExitDialog : MonoBehaviour {
    // Use this for initialization

    //不知道为什么没法拖拽
    GameObject ImageTextWin;

    GameObject ImageFace;

    GameObject TextValue;

    GameObject TextNumberValue;

    GameObject ButtonContinue;


    void Start ()
    {
        // Child objects are looked up by name, so renaming any of these children makes Find return
        // null and breaks the dialog.
        InitPara();

        // The stored value must be an integer string or int.Parse throws.
        int value = int.Parse(GM.Instance.GetValueFromData());
        TextNumberValue.GetComponent<Text>().text = value.ToString();
    }
	

	void Update ()
    {

    }

    public void OnClickWinContinue()
    {
        // Closing only scales the dialog to zero; it stays active and is reopened by scaling back
        // to 1.
        transform.DOScale(0,0.15f).SetEase(Ease.Linear);
    }
    void InitPara()
    {
        ImageTextWin = transform.Find("ImageTextWin").gameObject;
        ImageFace = transform.Find("ImageFace").gameObject;
        TextValue = transform.Find("TextValue").gameObject;
        TextNumberValue = transform.Find("TextNumberValue").gameObject;
        ButtonContinue = transform.Find("ButtonContinue").gameObject;
        ButtonContinue.GetComponent<Button>().onClick.AddListener(OnClickWinContinue);
    }
}
