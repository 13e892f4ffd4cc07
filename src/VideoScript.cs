/*
 * Plays a timed intro animation for a video scene and also provides the button handlers that
 * switch between video scenes. Start hides the cursor, makes the panel images transparent at once,
 * and schedules Action and Audio with Invoke. Action then starts several DOTween sequences in
 * parallel, in one of two layouts chosen by mrStrong, and each sequence destroys its own object
 * when it ends. Update handles Escape, which returns to "videoSelect", and a developer-only F1
 * key. OnDestroy restores the cursor that Start hid, and every OnClick method loads one named
 * scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Everything it animates comes from inspector-assigned fields. With isUIVideo false, only the
/// cursor, Pub.g_save and key handling stay active, while the OnClick handlers keep working.
/// </summary>
public class VideoScript : MonoBehaviour
{
    //strong
    public GameObject strong;
    public GameObject text;
    public GameObject up;
    public GameObject middle;
    public GameObject bottom;
    public GameObject lineUp;
    public GameObject lineBottom;
    /// <summary>
    /// This is the parent of strong and text in the strong layout. It is scaled to 0.9 at 1.2 s and
    /// then steps up to 1.02, so both children grow together.
    /// </summary>
    public GameObject strongAndText;
    /// <summary>
    /// strong1 and strong2 only act as sprite sources: their Image sprites are copied onto strong
    /// at fixed times in Action.
    /// </summary>
    public GameObject strong1;
    public GameObject strong2;
    /// <summary>
    /// The `new` modifier hides the inherited Component.audio member, so this field is the one
    /// Audio plays.
    /// </summary>
    public new AudioSource audio;

    /// <summary>
    /// Both delays are seconds from Start, passed to Invoke. All timings inside Action count from
    /// when Action runs, so keeping sound and motion in sync depends on the gap between these two
    /// values.
    /// </summary>
    public float audioDelay;
    public float actionDelay;
    /// <summary>
    /// Chooses which layout Action plays. The strong layout uses only the first group of fields,
    /// and the mess layout uses only the second.
    /// </summary>
    public bool mrStrong;

    //mess
    public GameObject mess;
    public GameObject text_mess;
    public GameObject left_mess;
    public GameObject middle_mess;
    public GameObject right_mess;
    public GameObject lineLeft;
    public GameObject lineRight;
    public GameObject MessAndText;
    /// <summary>
    /// Used only as a sprite source: its sprite replaces mess's sprite 1.3 s into the mess layout.
    /// </summary>
    public GameObject messCry;

    public bool isSelect = false;
    public bool isUIVideo = true;
    void Start()
    {
        // This runs before both early-exit checks, so Pub.g_save is cleared even when isUIVideo is
        // false.
        Pub.g_save = false;
        if (!isSelect)
        {
            // The cursor is only hidden when isSelect is false, and OnDestroy checks the same
            // flag, so hiding and restoring stay paired.
            Cursor.visible = false;
        }

        if (!isUIVideo) return;
        
        //文字的ui部分
        if(up)
            up.transform.GetChild(0).GetComponent<Image>().DOFade(0, 0);

        // A DOFade with duration 0 sets alpha immediately, so these panels stay invisible until
        // Action fades them in. For up, middle and bottom the fade targets the first child's
        // Image. The mess panels below fade their own Image instead.
        if(middle)
            middle.transform.GetChild(0).GetComponent<Image>().DOFade(0, 0);

        if(bottom)
            bottom.transform.GetChild(0).GetComponent<Image>().DOFade(0, 0);

        if(left_mess)
            left_mess.GetComponent<Image>().DOFade(0, 0);
        if(middle_mess)
            middle_mess.GetComponent<Image>().DOFade(0, 0);
        if(right_mess)
            right_mess.GetComponent<Image>().DOFade(0, 0);
        if(lineLeft)
            lineLeft.GetComponent<Image>().DOFade(0, 0);
        if(lineRight)
            lineRight.GetComponent<Image>().DOFade(0, 0);
        
        // Invoke looks up methods by string, so renaming Action or Audio would stop them from
        // being called without any compile error.
        Invoke("Action", actionDelay);
        Invoke("Audio",audioDelay);
    }

    private void OnDestroy()
    {
        if (!isSelect)
        {
            Cursor.visible = true;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape works at any time, including partway through the animation; loading the scene
            // destroys this object, and OnDestroy then restores the cursor.
            SceneManager.LoadScene("videoSelect");
        }

        if (Pub.g_develop)
        {
            if (Input.GetKeyDown(KeyCode.F1))
            {
                // Developer-only key that hides the whole UI canvas; once hidden, Find no longer sees it.
                GameObject canvas = GameObject.Find("Canvas");
                if (canvas)
                    canvas.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Every object used in the chosen branch must be assigned, because only strong2 is
    /// null-checked here. All sequences start at time 0 and run in parallel, so the absolute times
    /// noted below are what keeps the pieces in step.
    /// </summary>
    void Action()
    {
        if (mrStrong)
        {
            Sequence _sequence_lineUp = DOTween.Sequence();
            // A SetEase chained after Append applies to the whole Sequence, not to the tween just
            // appended; only a SetEase inside the parentheses sets an individual tween's ease.
            // Timeline: move −1950 in 0.2 s, hold until 1.1, move −1600 to reach 1.3, hold until
            // 6.3, move −1600 again, then destroy at 6.5 s.
            _sequence_lineUp.Append(lineUp.transform.DOBlendableLocalMoveBy(new Vector3(-1950, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendInterval(0.9f).Append(lineUp.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.2f)).SetEase(Ease.Linear).AppendInterval(5f)
                .Append(lineUp.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(lineUp);});
            
            Sequence _sequence_lineBottom = DOTween.Sequence();
            // This starts by moving +1950, then uses the same −1600 steps and timing as lineUp,
            // and is destroyed at 6.5 s.
            _sequence_lineBottom.Append(lineBottom.transform.DOBlendableLocalMoveBy(new Vector3(1950, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendInterval(0.9f).Append(lineBottom.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.2f)).SetEase(Ease.Linear).AppendInterval(5f)
                .Append(lineBottom.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(lineBottom);});
            
            //strong文本
            Sequence _sequence_strong = DOTween.Sequence();
            // Timeline: the move starts at 0.9 and ends at 1.1, then −450 runs from 1.2 to 1.3.
            // Insert places the 0.9 scale at an absolute 1.2 s, parallel to that move. The next
            // Append starts at the sequence end, 1.3, followed by a 5 s drift of −150 (to 6.3), a
            // −1000 exit (to 6.55), and destruction at 12.05 s.
            _sequence_strong.AppendInterval(0.9f).Append(strong.transform.DOBlendableLocalMoveBy(new Vector3(-1900, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendInterval(0.1f).Append(strong.transform.DOBlendableLocalMoveBy(new Vector3(-450, 0), 0.1f)).SetEase(Ease.Linear)
                .Insert(1.2f,strongAndText.transform.DOScale(0.9f, 0.1f)).SetEase(Ease.Linear).Append(strong.transform.DOBlendableLocalMoveBy(new Vector3(-150, 0), 5f)
                .SetEase(Ease.Linear))
                .Append(strong.transform.DOBlendableLocalMoveBy(new Vector3(-1000, 0), 0.25f)).SetEase(Ease.Linear)
                .AppendInterval(5.5f)
                .AppendCallback(() => { Destroy(strong);});
           
            //文本
            Sequence _sequence_text = DOTween.Sequence();
            // The text reaches its spot at 1.3 s, drifts until 6.3 and exits by 6.55, matching
            // strong so the pair moves in step. It is destroyed at 12.05 s.
            _sequence_text
                .AppendInterval(0.9f).Append(text.transform.DOBlendableLocalMoveBy(new Vector3(1950, 0), 0.4f)).SetEase(Ease.Linear)
                .Append(text.transform.DOBlendableLocalMoveBy(new Vector3(100, 0), 5f).SetEase(Ease.Linear))
                .Append(text.transform.DOBlendableLocalMoveBy(new Vector3(1500, 0), 0.25f))
                .AppendInterval(5.5f)
                .AppendCallback(() => { Destroy(text);});
           
            Sequence _sequence_scale = DOTween.Sequence();
            _sequence_scale.AppendInterval(1.3f);
            // Scale jumps instantly (duration 0) by steps of 0.03 at 1.7, 2.1, 2.5 and 2.9 s,
            // going from the 0.9 set at 1.2 s up to 1.02.
            _sequence_scale
                .AppendInterval(0.4f).Append(strongAndText.transform.DOScale(0.93f, 0))
                .AppendInterval(0.4f).Append(strongAndText.transform.DOScale(0.96f, 0))
                .AppendInterval(0.4f).Append(strongAndText.transform.DOScale(0.99f, 0))
                .AppendInterval(0.4f).Append(strongAndText.transform.DOScale(1.02f, 0));

            //文字的ui部分
            up.transform.DOBlendableLocalMoveBy(new Vector3(-1950, 0), 0.2f).SetEase(Ease.Linear).OnComplete(() =>{up.transform.DOBlendableLocalMoveBy(new Vector3(-50, 0), 0.85f).SetEase(Ease.Linear);});
            // DOBlendableLocalMoveBy adds its offset to any other blendable move running on the
            // same transform. This lets these entry moves overlap with the −1600 steps in the
            // sequences below instead of overriding them. Each entry takes 0.2 s and its follow-up
            // drift ends at 1.05 s.
            middle.transform.DOBlendableLocalMoveBy(new Vector3(1950, 0), 0.2f).SetEase(Ease.Linear).OnComplete(() =>{middle.transform.DOBlendableLocalMoveBy(new Vector3(50, 0), 0.85f).SetEase(Ease.Linear);});
            bottom.transform.DOBlendableLocalMoveBy(new Vector3(-1950, 0), 0.2f).SetEase(Ease.Linear).OnComplete(() =>{bottom.transform.DOBlendableLocalMoveBy(new Vector3(-50, 0), 0.85f).SetEase(Ease.Linear);});
            
            
            Sequence _sequenceUp = DOTween.Sequence();
            // Fades the child in over 0.1 s, then holds until 1.2. It slides −1600 to reach 1.3,
            // holds until 6.3, slides out and is destroyed at 6.5 s. The middle and bottom
            // sequences repeat this timing exactly.
            _sequenceUp.Append(up.transform.GetChild(0).GetComponent<Image>().DOFade(1, 0.1f)).SetEase(Ease.Linear).
                AppendInterval(1.1f)
                .Append(up.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.1f)).SetEase(Ease.Linear)
                .AppendInterval(5f)
                .Append(up.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(up);});
            
            Sequence _sequenceMiddle = DOTween.Sequence();
            _sequenceMiddle.Append(middle.transform.GetChild(0).GetComponent<Image>().DOFade(1, 0.1f)).SetEase(Ease.Linear).
                AppendInterval(1.1f)
                .Append(middle.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.1f)).SetEase(Ease.Linear)
                .AppendInterval(5f)
                .Append(middle.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(middle);});

            Sequence _sequenceBottom = DOTween.Sequence();
            _sequenceBottom.Append(bottom.transform.GetChild(0).GetComponent<Image>().DOFade(1, 0.1f)).SetEase(Ease.Linear).
                AppendInterval(1.1f)
                .Append(bottom.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.1f)).SetEase(Ease.Linear)
                .AppendInterval(5f)
                .Append(bottom.transform.DOBlendableLocalMoveBy(new Vector3(-1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(bottom);});
            
            //换表情
            Sequence _sequence_face = DOTween.Sequence();
            // The first swap happens at 3.7 s. The second happens 2.45 s later, at 6.15 s, which
            // is still before strong is destroyed at 12.05 s.
            _sequence_face.AppendInterval(3.7f).AppendCallback(() =>
            {
                strong.GetComponent<Image>().sprite =
                    strong1.GetComponent<Image>().sprite;
            });
            _sequence_face.AppendInterval(2.45f).AppendCallback(() =>
            {
                // strong2 is optional. When it is absent, strong keeps strong1's sprite until it
                // is destroyed.
                if (strong2)
                {
                    strong.GetComponent<Image>().sprite =
                        strong2.GetComponent<Image>().sprite;
                }
            });
        }
        else
        {
            //线条的
            Sequence _sequence_lineLeft = DOTween.Sequence();

            // The instant fade undoes the zero alpha set in Start. The line slides +1250 between
            // 1.37 and 1.57 s, waits until 6.54, exits with +1600, and is destroyed at 6.64 s.
            _sequence_lineLeft.Append(lineLeft.GetComponent<Image>().DOFade(1, 0f))
                .AppendInterval(1.17f).Append(lineLeft.transform
                    .DOBlendableLocalMoveBy(new Vector3(1250, 0), 0.2f).SetEase(Ease.Linear))
                .AppendInterval(4.97f).Append(lineLeft.transform.DOBlendableLocalMoveBy(new Vector3(1600, 0), 0.1f).SetEase(Ease.Linear))
                .AppendCallback(() =>
                {
                    Destroy(lineLeft);
                });
            
            Sequence _sequence_lineRight = DOTween.Sequence();
            // Appears at 0.2 s, slides +350 between 1.2 and 1.256 s, exits at 6.246, and is
            // destroyed at 6.346 s.
            _sequence_lineRight.AppendInterval(0.2f).Append(lineRight.GetComponent<Image>().DOFade(1, 0f))
                .AppendInterval(1f).Append(lineRight.transform
                    .DOBlendableLocalMoveBy(new Vector3(350, 0), 0.056f).SetEase(Ease.Linear))
                .AppendInterval(4.99f).Append(lineRight.transform.DOBlendableLocalMoveBy(new Vector3(1600, 0), 0.1f).SetEase(Ease.Linear))
                .AppendCallback(() =>
                {
                    Destroy(lineRight);
                });
            
            Sequence _sequence_mess = DOTween.Sequence();
            // Mirrors the strong timing with positive x: it arrives by 1.3, drifts +150 until 6.3,
            // exits by 6.55, and is destroyed at 12.05 s. This layout has no scale step.
            _sequence_mess.AppendInterval(0.9f).Append(mess.transform.DOBlendableLocalMoveBy(new Vector3(1900, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendInterval(0.1f).Append(mess.transform.DOBlendableLocalMoveBy(new Vector3(450, 0), 0.1f)).SetEase(Ease.Linear)
                .Append(mess.transform.DOBlendableLocalMoveBy(new Vector3(150, 0), 5f)
                    .SetEase(Ease.Linear))
                .Append(mess.transform.DOBlendableLocalMoveBy(new Vector3(1000, 0), 0.25f)).SetEase(Ease.Linear)
                .AppendInterval(5.5f)
                .AppendCallback(() => { Destroy(mess);});
            
            Sequence _sequence_text = DOTween.Sequence();
            // Mirrors mess in the opposite direction: it arrives by 1.3 s, drifts −150 for 5 s,
            // exits by 6.55, and is destroyed at 12.05 s.
            _sequence_text
                .AppendInterval(0.9f).Append(text_mess.transform.DOBlendableLocalMoveBy(new Vector3(-1950, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendInterval(0.1f).Append(text_mess.transform.DOBlendableLocalMoveBy(new Vector3(-150, 0), 0.1f)).SetEase(Ease.Linear)
                .Append(text_mess.transform.DOBlendableLocalMoveBy(new Vector3(-150, 0), 5f).SetEase(Ease.Linear))
                .Append(text_mess.transform.DOBlendableLocalMoveBy(new Vector3(-1500, 0), 0.25f))
                .AppendInterval(5.5f)
                .AppendCallback(() => { Destroy(text_mess);});
            
            Sequence _sequence_leftMess = DOTween.Sequence();
            // The panel's own Image goes to half alpha and its first child to full alpha, both
            // instantly. Start zeroed only the panel's own Image.
            _sequence_leftMess.Append(left_mess.GetComponent<Image>().DOFade(0.5f, 0f)).SetEase(Ease.Linear)
                .Append(left_mess.transform.GetChild(0).GetComponent<Image>().DOFade(1f, 0f)).SetEase(Ease.Linear)
                .AppendInterval(1.2f).Append(left_mess.transform.DOBlendableLocalMoveBy(new Vector3(1650, 0), 0.1f).SetEase(Ease.Linear))
                .AppendInterval(5f)
                .Append(left_mess.transform.DOBlendableLocalMoveBy(new Vector3(1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(left_mess);});
            
            Sequence _sequence_middleMess = DOTween.Sequence();
            // The three mess panels appear at 0, 0.2 and 0.4 s, but their leading intervals shrink
            // to match (1.2, 1.0, 0.8). As a result all three slide between 1.2 and 1.3 s and
            // leave together, finishing at 6.5 s.
            _sequence_middleMess.AppendInterval(0.2f).Append(middle_mess.GetComponent<Image>().DOFade(0.5f, 0f)).SetEase(Ease.Linear)
                .Append(middle_mess.transform.GetChild(0).GetComponent<Image>().DOFade(1f, 0f)).SetEase(Ease.Linear)
                .AppendInterval(1f).Append(middle_mess.transform.DOBlendableLocalMoveBy(new Vector3(1250, 0), 0.1f).SetEase(Ease.Linear))
                .AppendInterval(5f)
                .Append(middle_mess.transform.DOBlendableLocalMoveBy(new Vector3(1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(middle_mess);});
            
            Sequence _sequence_rightMess = DOTween.Sequence();
            _sequence_rightMess.AppendInterval(0.4f).Append(right_mess.GetComponent<Image>().DOFade(0.5f, 0f)).SetEase(Ease.Linear)
                .Append(right_mess.transform.GetChild(0).GetComponent<Image>().DOFade(1f, 0f)).SetEase(Ease.Linear)
                .AppendInterval(0.8f).Append(right_mess.transform.DOBlendableLocalMoveBy(new Vector3(350, 0), 0.1f).SetEase(Ease.Linear))
                .AppendInterval(5f)
                .Append(right_mess.transform.DOBlendableLocalMoveBy(new Vector3(1600, 0), 0.2f)).SetEase(Ease.Linear)
                .AppendCallback(() => { Destroy(right_mess);});
            
            //换表情
            Sequence _sequence_face = DOTween.Sequence();
            // The sprite swap at 1.3 s coincides with mess finishing its entry move.
            _sequence_face.AppendInterval(1.3f).AppendCallback(() =>
            {
                mess.GetComponent<Image>().sprite = messCry.GetComponent<Image>().sprite;
            });
        }
    }

    void Audio()
    {
        // Runs audioDelay seconds after Start, independent of Action's timeline.
        audio.Play();
    }
    
    //关卡路口视频
    public void OnClickMusic()
    {
        // Each OnClick handler loads a scene by its exact name string. The string must match a
        // scene in the build settings character for character, or loading fails when the button is
        // pressed.
        SceneManager.LoadScene("videoMusic");
    }
    public void OnClickStrong()
    {
        SceneManager.LoadScene("video");
    }

    public void OnClickMessCemian()
    {
        SceneManager.LoadScene("videoSide");
    }

    public void OnClickMessFlour()
    {
        SceneManager.LoadScene("videoGround");
    }

    public void OnClickMessStone()
    {
        SceneManager.LoadScene("videoStone");
    }

    public void OnClickReverse()
    {
        SceneManager.LoadScene("videoReverse");
    }

    public void OnClickNight()
    {
        SceneManager.LoadScene("videoNight");
    }

    public void OnClickDemolination()
    {
        SceneManager.LoadScene("videoDemolination");
    }

    public void OnClickHouse()
    {
        SceneManager.LoadScene("videoHouse");
    }

    public void OnClickConvert()
    {
        SceneManager.LoadScene("videoConvert");
    }

    public void OnClickGravity()
    {
        SceneManager.LoadScene("videoGravity");
    }

    public void OnClickPush1()
    {
        SceneManager.LoadScene("videoPush");
    }
    
    public void OnClickPush2()
    {
        SceneManager.LoadScene("videoPush2");
    }

    public void OnClickAchievement()
    {
        SceneManager.LoadScene("videoAchievement");
    }

    public void OnClickTank()
    {
        // The scene name is used exactly as written here; changing either this string or the
        // scene's name alone breaks the link.
        SceneManager.LoadScene("vedioTank");
    }

    public void OnClickXueyou()
    {
        SceneManager.LoadScene("videoXueyou");
    }

    public void OnClickDead()
    {
        SceneManager.LoadScene("videoDead");
    }
    
    public void OnClickKO()
    {
        SceneManager.LoadScene("videoKO");
    }

    public void OnClickTrap()
    {
        SceneManager.LoadScene("videoTrap");
    }

    public void OnClickShockingDead()
    {
        SceneManager.LoadScene("videoShockingDead");
    }

    public void OnClickText()
    {
        SceneManager.LoadScene("videoText");
    }

    public void OnClickSpike()
    {
        SceneManager.LoadScene("videoSpike");
    }

    public void OnClickFoot()
    {
        SceneManager.LoadScene("videoFoot");
    }

    public void OnClickAhda()
    {
        SceneManager.LoadScene("videoAhda");
    }
    
    public void OnClickEnemy()
    {
        SceneManager.LoadScene("videoEnemy");
    }
    
    public void OnClickRotate()
    {
        SceneManager.LoadScene("videoRotate");
    }
    
    public void OnClickBox()
    {
        SceneManager.LoadScene("videoBox");
    }
    
    public void OnClickBall()
    {
        SceneManager.LoadScene("videoBall");
    }
    
    public void OnClickHouseLast()
    {
        SceneManager.LoadScene("videoHouseLast");
    }

    public void OnClickStrongFace()
    {
        // Loading any of these scenes destroys this object, so OnDestroy runs and the cursor is
        // restored when isSelect is false.
        SceneManager.LoadScene("videoFace");
    }
}
