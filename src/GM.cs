/*
 * Collects game-wide helpers on one MonoBehaviour that other scripts reach through the static
 * Instance set in Awake. The helpers cover geometry and contact tests, DOTween bounce, spin and UI
 * swap animations, localized text and sprite lookup, speech bubbles and effect spawning. They also
 * run the push-block rule cycle: reset block properties, let Text blocks rebuild their sentences,
 * run the active property actions, then reorder sprites. Save progress is stored as one '|'-joined
 * PlayerPrefs string per slot, read by field index and rewritten one field at a time. Language
 * switching, texture readback, Steam checks and achievements, and scene changes behind a sliding
 * black image complete the set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Steamworks;


public class GM : MonoBehaviour {

	/// <summary>
	/// Static handle filled by Awake; it stays null until some GM has woken, and if several GM
	/// objects exist the one that woke last wins.
	/// </summary>
	static GM instance;

    /// <summary>
    /// Last value handed out by randomNotRepeat, shared by every range it is called with; it starts
    /// at 0, so a first draw of 0 is redrawn when the range allows it.
    /// </summary>
    private int lastRandom;
	void Awake () { 

		instance = this;
	}
	public static GM Instance // 遵循我们的约定 公共的变量或方法声明 开头字母大写
	{
		get
		{
			return instance;

		}
	}

    /// <summary>
    /// 判断某点是否在矩形内
    /// </summary>
    /// <returns>is?true:false</returns>
    public bool CountainPoint(Rect rect, Vector3 point)
    {

        // Strict comparisons make the edges count as outside and z is ignored: for a rect at (0,0)
        // sized 2x2, (1,1) is inside but (2,1) and (0,1) are not.
        if (point.x > rect.x && point.x < (rect.x + rect.width) && point.y > (rect.y) && point.y < (rect.y + rect.height))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool CountainPoint(Bounds bounds, Vector3 point)
    {

        Vector3 center = bounds.center;
        Vector3 extent = bounds.extents;
        // Same open-interval test built from center plus or minus extents (half the size); z is
        // again ignored, so a point far in front of or behind the box still counts.
        if (point.x > center.x - extent.x && point.x < center.x+extent.x&&
            point.y> center.y - extent.y && point.y< center.y +extent.y)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    //获取发生碰撞的方向，如果A撞B，A的方向就是热点法向方向的反方向，B的方向就是热点法向方向的方向
    public bool CollideInDerection(ContactPoint2D point,Vector2 direction)
    {

        // Each direction accepts a window around its unit normal: the main axis must lie within
        // 0.1 of ±1 and the other within ±0.5. So a normal of (0.3, 0.95) counts as up, while
        // (0.7, 0.7) matches no direction. Any direction other than the four unit vectors falls
        // through to false.
        if (direction == Vector2.up)
        {
            return point.normal.x >= -0.5f && point.normal.x <= 0.5f && point.normal.y >= 0.9f && point.normal.y <= 1.1f;

        }else if(direction == Vector2.down)
        {
            Debug.Log("down point.normal.x"+ point.normal.x+ "point.normal.y" + point.normal.y);
            return point.normal.x >= -0.5f && point.normal.x <= 0.5f && point.normal.y >= -1.1f && point.normal.y <= -0.9f;


        }else if(direction == Vector2.left)
        {
            return point.normal.x >= -1.1f && point.normal.x <= -0.9f && point.normal.y >= -0.5f && point.normal.y <= 0.5f;

        }else if (direction == Vector2.right)
        {
            Debug.Log("up x= " + point.normal.x + "y=" + point.normal.y);
            return point.normal.x >= 0.9f && point.normal.x <= 1.1f && point.normal.y >= -0.5f && point.normal.y <= 0.5f;
        }
        return false;

    }

    //物体做弹跳的动画，可以为其加上声音
    public void DoBouncyAnim(Transform tras, Vector2 direction, AudioClip clip = null,float vol = 1 )
    {

        // Three sequences start at once and play side by side: one squashes the main axis to 0.23
        // and back, one shifts the object along the direction and back, and one stretches the
        // cross axis to 1.5 and back. Each step takes 0.1 s, so the whole bounce lasts 0.2 s.
        Sequence seq_squash = DOTween.Sequence();
        Sequence seq_move = DOTween.Sequence();

        Sequence seq_stretch = DOTween.Sequence();
        if(direction == Vector2.up)
        {

            seq_squash.Append(tras.DOScaleY(0.23f, 0.1f));
            // Blendable moves add their offsets instead of setting a position, so the out-and-back
            // pair returns the object to where it started even while other move tweens run on it;
            // up uses 0.68 while the other directions use 0.415.
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(0f, 0.68f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleX(1.5f, 0.1f));
            seq_squash.Append(tras.DOScaleY(1f, 0.1f));
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(0f, -0.68f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleX(1f, 0.1f));

        }
        if(direction == Vector2.down)
        {

            seq_squash.Append(tras.DOScaleY(0.23f, 0.1f));
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(0f, -0.415f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleX(1.5f, 0.1f));
            seq_squash.Append(tras.DOScaleY(1f, 0.1f));
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(0f, 0.415f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleX(1f, 0.1f));

        }
        if(direction == Vector2.left)
        {

            seq_squash.Append(tras.DOScaleX(0.23f, 0.1f));
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(- 0.415f, 0f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleY(1.5f, 0.1f));
            seq_squash.Append(tras.DOScaleX(1f, 0.1f));
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(0.415f, 0f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleY(1f, 0.1f));

        }
        if(direction == Vector2.right)
        {

            seq_squash.Append(tras.DOScaleX(0.23f, 0.1f));
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(0.415f, 0f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleY(1.5f, 0.1f));
            seq_squash.Append(tras.DOScaleX(1f, 0.1f));
            seq_move.Append(tras.DOBlendableLocalMoveBy(new Vector3(- 0.415f, 0f, 0f), 0.1f, false));
            seq_stretch.Append(tras.DOScaleY(1f, 0.1f));

        }


        // One loop means each sequence plays once; a direction that is not one of the four leaves
        // the sequences empty, and only the sound plays.
        seq_squash.SetLoops(1);
        seq_move.SetLoops(1);
        seq_stretch.SetLoops(1);
        if(clip)
            AudioManager.Instance.Play(clip, vol);

    }


    //为了统一接口写的
    public string GetText(string key)
    {
        // Every text lookup funnels through here, so the enum overloads below only turn the key
        // into its name; the item comes from the text table loaded for Pub.g_curLanguage.
        return Pub.g_textConfig.GetItem(key).Text;
    }
    //从本地化图集中获取图片
    public Sprite GetSprite(string name)
    {
        string path;
        // Five languages have their own sprite folder, traditional Chinese borrows the simplified
        // one, and any other language goes straight to english.
        if (Pub.g_curLanguage == "japanese" || Pub.g_curLanguage == "schinese" || Pub.g_curLanguage == "koreana" || Pub.g_curLanguage == "english" || Pub.g_curLanguage == "russian")
        {
            path = "LocalizationSprites/" + Pub.g_curLanguage + "/" + name;
        }
        else if (Pub.g_curLanguage == "tchinese")
        {
            path = "LocalizationSprites/schinese/" + name;
        }
        else
        {
            path = "LocalizationSprites/english/" + name;

        }
        Sprite sp = Resources.Load<Sprite>(path);
        // If the localized folder lacks that sprite, the english folder is tried; the result is
        // null when neither has it.
        if (!sp)
        {
            path = "LocalizationSprites/english/" + name;
            sp = Resources.Load<Sprite>(path);
        }
        return sp;

    }
    //为了统一接口写的
    public string GetText(TextKey key)
    {
        return GetText(key.ToString());
    }
    //为了统一接口写的
    public string GetText(BubbleKey key)
    {
        return GetText(key.ToString());
    }

    //计算文本长度
    public int CalculateLengthOfText(string message, UnityEngine.UI.Text tex)
    {
        int totalLength = 0;

        Font myFont = tex.font;
        // Glyphs must be requested into the font texture first, otherwise GetCharacterInfo may
        // find no entry for a character and report zero advance.
        myFont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        foreach (char c in message)
        {
            myFont.GetCharacterInfo(c, out characterInfo, tex.fontSize, tex.fontStyle);
            // Advance is the horizontal step in pixels to the next glyph at this size and style,
            // so the sum is the unwrapped line width; for example, three glyphs of advance 10 give
            // 30.
            totalLength += characterInfo.advance;
        }

        return totalLength;
    }
    /// <summary>
    /// 加载全部配置表信息
    /// </summary>
    public void loadConfig()
    {

        new ConfigManager().LoadAllConfig();

    }
    /// <param name="flip">要不要水平翻转</param>
    /// <param name="lastTime">气泡存在时间</param>
    public void Speak(GameObject speaker,TextKey what, int w, int h,bool flip = false, float lastTime = 10, int offsetX = 50, int offsetY = 50)
    {
        Speak(speaker, what.ToString(), w, h, flip, lastTime, offsetX, offsetY);

    }
    public void Speak(GameObject speaker,BubbleKey what, int w, int h,bool flip = false, float lastTime = 10, int offsetX = 50, int offsetY = 50)
    {
        Speak(speaker, what.ToString(), w, h, flip, lastTime, offsetX, offsetY);

    }
    /// <summary>
    /// The string form takes a text key, not literal text: GetText resolves it before the bubble is
    /// built.
    /// </summary>
    public void Speak(GameObject speaker,string what, int w, int h,bool flip = false, float lastTime = 10, int offsetX = 50, int offsetY = 50)
    {
        GameObject cav = GameObject.Find("Canvas");
        // Bubbles go on the main Canvas only when it is a screen-space overlay; otherwise the
        // CanvasEffect object is used, and either one must have a child named Bubbles.
        if (cav.GetComponent<Canvas>().renderMode != RenderMode.ScreenSpaceOverlay)
        {
            cav = GameObject.Find("CanvasEffect");
        }


        // The bubble prefab is taken from the GlobalProfeb component on the object named Global,
        // and Bubble.Init receives the size, flip, lifetime and pixel offsets unchanged.
        GameObject speakObj = GameObject.Instantiate(GameObject.Find("Global").GetComponent<GlobalProfeb>().profebBubble,cav.transform.Find("Bubbles"));
		speakObj.GetComponent<Bubble>().Init( speaker, GetText(what), w, h,flip,lastTime,offsetX,offsetY);
    }

    //移除所有子物体
    public void RemoveAllChildren(GameObject obj)
    {

        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop and every child is reached; the children are still present until then.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Destroy(obj.transform.GetChild(i).gameObject);
        }

    }
    //反转重力
    public void ShiftGravity()
    {
        // Pub.g_gravityDown records the current side. Each call flips it, sets both the 2D and 3D
        // gravity to 9.81 pointing the new way, and then tells the object named Player, if there
        // is one, to react.
        if (Pub.g_gravityDown)
        {
            Pub.g_gravityDown = false;

            Physics2D.gravity = new Vector2(0.0F, 9.81F);


            Physics.gravity = new Vector3(0.0F, 9.81F, 0.0F);

            GameObject pl = GameObject.Find("Player");
            if (pl)
            {
                pl.GetComponent<Player>().GravityShift();
            }
        }
        else
        {
            Pub.g_gravityDown = true;

            Physics2D.gravity = new Vector2(0.0F, -9.81F);

            Physics.gravity = new Vector3(0.0F, -9.81F, 0.0F);
            GameObject pl = GameObject.Find("Player");
            if (pl)
            {
                pl.GetComponent<Player>().GravityShift();
            }
        }
    }
    //寻找具有相同名字的物体，在场景中寻找
    public List<GameObject> FindObjects(string name)
    {


        List<GameObject> found = new List<GameObject>();
        // FindObjectsOfType returns only active objects, so inactive ones with the name are not
        // found; this scans the whole scene, and the list is empty when nothing matches.
        GameObject[] objs = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));

        foreach (GameObject obj in objs)
        {

            if (obj.name == name)
            {
                found.Add(obj);
            }

        }
        return found;
    }
    //寻找指定父亲有特定名字的物体
    public List<GameObject> FindObjects(string name, string parentName)
    {
        List<GameObject> found = new List<GameObject>();
        // Only direct children of the first object named parentName are checked, not deeper
        // descendants; the parent must exist.
        GameObject parent = GameObject.Find(parentName);
		Transform child;

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            child = parent.transform.GetChild(i);
            if (child.name == name)
            {
                found.Add(child.gameObject);
            }

        }
        return found;

    }
    //设置文本块上色的优先级
    public void PushUpdateOrder(GameObject child)
    {

        int order;
        // Floating blocks always get order 0; others get a fixed order by object name, so a Text
        // block (10) draws over Water (5) and Wall (1), and unknown names fall to 0. The object
        // needs a PushFloat component and a first child with a SpriteRenderer, which is the sprite
        // that gets the order.
        if (!child.GetComponent<PushFloat>().enabled)
        {
            switch (child.name)
            {
                case "Mess":
                    order = 11;
                    break;
                case "Wall":
                    order = 1;
                    break;
                case "Stone":
                    order = 2;
                    break;
                case "Pipe":
                    order = 3;

                    break;
                case "Bomb":
                    order = 4;
                    break;
                case "Fire":
                    order = 7;
                    break;
                case "Water":
                    order = 5;
                    break;
                case "Grass":
                    order = 8;
                    break;
                case "Key":
                    order = 9;
                    break;
                case "Door":
                    order = 6;
                    break;
                case "Text":
                    order = 10;
                    break;
                default:
                    order = 0;
                    break;
            }

        }
        else
        {
            order = 0;

        }
        child.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order;

    }
    //重超写代码
    public void PushUpdateScentence(bool repeat = true)
    {

        // Every child of Blocks must carry all seventeen property components, since each is
        // fetched and switched off without a check.
        GameObject blocks = GameObject.Find("Blocks");
        for (int i = 0; i < blocks.transform.childCount; i++)
        {
            Component childItem = blocks.transform.GetChild(i);



            // All properties are cleared before any sentence is read, so a property stays on only
            // if a rule formed in this pass enables it again.
            childItem.GetComponent<PushStop>().enabled = false;
            childItem.GetComponent<PushPush>().enabled = false;
            childItem.GetComponent<PushPlayer>().enabled = false;
            childItem.GetComponent<PushNeverTransform>().enabled = false;
            childItem.GetComponent<PushDefeat>().enabled = false;
            childItem.GetComponent<PushWin>().enabled = false;
            childItem.GetComponent<PushFloat>().enabled = false;
            childItem.GetComponent<PushSink>().enabled = false;
            childItem.GetComponent<PushMelt>().enabled = false;
            childItem.GetComponent<PushHot>().enabled = false;
            childItem.GetComponent<PushBlast>().enabled = false;
            childItem.GetComponent<PushOpen>().enabled = false;
            childItem.GetComponent<PushShut>().enabled = false;
            childItem.GetComponent<PushStrong>().enabled = false;
            childItem.GetComponent<PushWeak>().enabled = false;
            childItem.GetComponent<PushSwim>().enabled = false;
            childItem.GetComponent<PushCollect>().enabled = false;


        }//让所有的效果文本块失效

        // PushUsing is reset on Text blocks before the sentences are rebuilt, so only words used
        // by this pass end up marked.
        List<GameObject> texts = Instance.FindObjects("Text", "Blocks");
        for (int d = 0; d < texts.Count; d++)
        {
            GameObject text = texts[d];
            if (text.GetComponent<PushUsing>())
            {
                text.GetComponent<PushUsing>().enabled = false;
            }
        }



        // Sentences are parsed only after both resets; each Text block with a PushScript rebuilds
        // its rule, and the repeat flag is handed through.
        for (int i = 0; i < texts.Count; i++)
        {
            GameObject item = texts[i];
            if (item.GetComponent<PushScript>())
                item.GetComponent<PushScript>().Scentence(repeat);
        }

    }
    //检查效果文本块检查该效果是否生效
    public void PushCheckTextEffect()
    {
        List<GameObject> texts = Instance.FindObjects("Text", "Blocks");

        for (int i = 0; i < texts.Count; i++)
        {
            // Each Text child of Blocks must have a PushWord; CheckActive runs on all of them in
            // child order.
            texts[i].GetComponent<PushWord>().CheckActive();
        }
    }
    //实施顺便把block在下一帧开启改变颜色
    public void PushDoAction()
    {
        // Property actions run block by block in a fixed order: Defeat, Win, Float, Sink, Melt,
        // Hot, Blast, Open, Shut, Strong, Weak, Swim, Collect. They run only for components that
        // exist and are enabled; Stop, Push, Player and NeverTransform have no action here.
        GameObject blocks = GameObject.Find("Blocks");
        for (int i = 0; i < blocks.transform.childCount; i++)
        {
            Transform childItem = blocks.transform.GetChild(i);
            if (childItem.gameObject.GetComponent<PushDefeat>() && childItem.gameObject.GetComponent<PushDefeat>().enabled)
            {
                childItem.gameObject.GetComponent<PushDefeat>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushWin>() && childItem.gameObject.GetComponent<PushWin>().enabled)
            {
                childItem.gameObject.GetComponent<PushWin>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushFloat>() && childItem.gameObject.GetComponent<PushFloat>().enabled)
            {
                childItem.gameObject.GetComponent<PushFloat>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushSink>() && childItem.gameObject.GetComponent<PushSink>().enabled)
            {
                childItem.gameObject.GetComponent<PushSink>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushMelt>() && childItem.gameObject.GetComponent<PushMelt>().enabled)
            {
                childItem.gameObject.GetComponent<PushMelt>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushHot>() && childItem.gameObject.GetComponent<PushHot>().enabled)
            {
                childItem.gameObject.GetComponent<PushHot>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushBlast>() && childItem.gameObject.GetComponent<PushBlast>().enabled)
            {
                childItem.gameObject.GetComponent<PushBlast>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushOpen>() && childItem.gameObject.GetComponent<PushOpen>().enabled)
            {
                childItem.gameObject.GetComponent<PushOpen>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushShut>() && childItem.gameObject.GetComponent<PushShut>().enabled)
            {
                childItem.gameObject.GetComponent<PushShut>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushStrong>() && childItem.gameObject.GetComponent<PushStrong>().enabled)
            {
                childItem.gameObject.GetComponent<PushStrong>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushWeak>() && childItem.gameObject.GetComponent<PushWeak>().enabled)
            {
                childItem.gameObject.GetComponent<PushWeak>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushSwim>() && childItem.gameObject.GetComponent<PushSwim>().enabled)
            {
                childItem.gameObject.GetComponent<PushSwim>().DoAction();
            }
            if (childItem.gameObject.GetComponent<PushCollect>() && childItem.gameObject.GetComponent<PushCollect>().enabled)
            {
                childItem.gameObject.GetComponent<PushCollect>().DoAction();
            }

        }
        //下一帧才能开启颜色，所以需要放在循环里
        for (int i = 0; i < blocks.transform.childCount; i++)
        {
            Transform childItem = blocks.transform.GetChild(i);
            if (childItem.GetComponent<PushBlock>())
            {
                // After the actions, each block has IsMoving cleared and its sorting order
                // recomputed from its current name and float state.
                childItem.GetComponent<PushBlock>().IsMoving = false;

            }
            PushUpdateOrder(childItem.gameObject);

        }

    }

    //是否游戏失败
    public bool IsDefeat()
    {

        GameObject blocks = GameObject.Find("Blocks");
        // Defeat means no child of Blocks holds an enabled PushPlayer; an empty Blocks therefore
        // reports defeat.
        for (int i = 0; i < blocks.transform.childCount; i++)
        {
            Transform childItem = blocks.transform.GetChild(i);
            if (childItem.gameObject.GetComponent<PushPlayer>() && childItem.gameObject.GetComponent<PushPlayer>().enabled)
            {
                Debug.Log("还没输，还有" + childItem.name + "存在");
                return false;
            }
        }
        return true;
    }

    public bool IsOdd(int num)
    {
        // Remainder test: 7 % 2 is 1, so 7 is odd, while 8 % 2 is 0, so 8 is not.
        return num % 2 == 1;
    }

    //在UI上显示UI
    public GameObject ShowUIEffect(GameObject profeb, Transform t, float scale = 1, int offSetX = 0, int offSetY = 0, float lastTime = 1)
    {
        // A scale of 0 creates nothing and returns null.
        if (scale == 0)
        {
            return null;
        }
        // The target's world position becomes a screen point in pixels and is used directly as the
        // effect's position under CanvasEffect, so the offsets are in pixels; this lines up on a
        // screen-space overlay canvas.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(t.position);
        GameObject effect;

        effect = Instantiate(profeb, GameObject.Find("CanvasEffect").transform);

        effect.transform.position = screenPos + new Vector3(offSetX, offSetY, 0f);
        effect.transform.localScale = new Vector3(1, 1, 1) * scale;

        // The effect is destroyed after lastTime seconds, and the returned object is gone from
        // then on.
        Destroy(effect, lastTime);
        return effect;


    }
    //在物体上显示物体
    public GameObject ShowObjectEffect(GameObject profeb, Transform t, float scale = 1, int offSetX = 0, int offSetY = 0, float lastTime = 1)
    {
        Debug.Log("ShowObjectEffect");
        if (scale == 0)
        {
            return null;
        }
        Vector3 pos = t.position;

        GameObject effect;

        // Spawned at the scene root, not under the target, so it stays where it was placed even if
        // the target moves; offsets here are world units.
        effect = Instantiate(profeb);

        effect.transform.position = pos + new Vector3(offSetX, offSetY, 0f);
        effect.transform.localScale = new Vector3(1, 1, 1) * scale;
        // A lastTime of -1 keeps the effect alive; any other value destroys it after that many
        // seconds.
        if (lastTime != -1)
        {
            Destroy(effect, lastTime);

        }
        return effect;
    }
    //判断指定物体是否为小物体
    public bool IsSmallObject(GameObject obj)
    {
        // The sprite's bounds decide when there is a SpriteRenderer; otherwise a BoxCollider2D is
        // required. Small means under 1.1 world units on both axes, so a 1x1 block is small and a
        // 2x1 one is not.
        if (obj.GetComponent<SpriteRenderer>())
        {
            if (obj.GetComponent<SpriteRenderer>().bounds.size.x < 1.1f && obj.GetComponent<SpriteRenderer>().bounds.size.y < 1.1f)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        if (obj.GetComponent<BoxCollider2D>().bounds.size.x < 1.1f && obj.GetComponent<BoxCollider2D>().bounds.size.y < 1.1f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    //利用U3d返回的随机数，随机返回指定的布尔值
    public bool RandomBool()
    {
        // The int overload excludes the max, so the draw is 0 or 1 with equal chance.
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //指定为向量方向击飞
    public void PushFly(GameObject obj, Vector2 dir)
    {
        Debug.Log(obj.name + "击飞,方向" + dir);
        // The collider, PushPlayer and PushWord are switched off first so the object stops taking
        // part in collisions, control and rules; both components must be present.
        obj.GetComponent<BoxCollider2D>().enabled = false;

        if (obj.GetComponent<PushPlayer>().enabled)
        {
            obj.GetComponent<PushPlayer>().enabled = false;
        }
        if (obj.GetComponent<PushWord>().enabled)
        {
            obj.GetComponent<PushWord>().enabled = false;
        }
        obj.transform.rotation = Quaternion.Euler(0, 0, 0);
        // The object drifts 30 times dir over 3 s; for example, dir (1,0) ends 30 units to the
        // right.
        obj.transform.DOBlendableLocalMoveBy(dir * 30f, 3f, false);


        Sequence seq_r = DOTween.Sequence();
        seq_r.Append(obj.transform.DORotate(new Vector3(0, 0, 180), 0.1f));

        // Incremental loops add another 180 degrees every 0.1 s, so the spin keeps going; the
        // Destroy after 3 s ends the flight at the same moment the move finishes.
        seq_r.SetLoops(100, LoopType.Incremental);
        Destroy(obj.gameObject, 3f);

    }

    public void NextDialog()
    {
        // Dialogs are loaded from Resources and parented under Canvas/UI, which must exist in the
        // scene.
        Instantiate((GameObject)Resources.Load("Prefabs/UI/NextDialog"), GameObject.Find("Canvas/UI").transform);
    }
    //输的时候出现输的对话框适用于19关玩法
    public void DefeatDialog()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/UI/DefeatDialog");
        // Level 19 is special only outside the Main scene: there an existing DefeatDialog19 object
        // is shown instead of spawning the common prefab.
        if (Pub.g_currentLevel == "19")
        {
            Debug.Log("当前为19关");
            if (SceneManager.GetActiveScene().name == "Main")
            {
                Instantiate(prefab, GameObject.Find("Canvas/UI").transform);
            }
            else
            {
                GameObject.Find("DefeatDialog19").GetComponent<UIDefeatDialog19>().Show();
            }

        }
        else
        {
            Debug.Log("当前不是19关，是" + Pub.g_currentLevel + "关");
            Instantiate(prefab, GameObject.Find("Canvas/UI").transform);
        }



    }
    public void WinDialog()
    {
        Debug.Log("什么情况 Pub.g_currentLevel = " + Pub.g_currentLevel);
        Instantiate((GameObject)Resources.Load("Prefabs/UI/WinDialog"), GameObject.Find("Canvas/UI").transform);
    }
    //带切换效果切换场景
    public void ReplaceSceneWithEffect(string scene)
    {
        // The black cover is looked for under Canvas first and then under CanvasBlack.
        GameObject imgBlack = GameObject.Find("Canvas/ImageBlack");


        if (!imgBlack)
        {
            imgBlack = GameObject.Find("CanvasBlack/ImageBlack");

        }
        if (imgBlack)
        {

            // It slides to local Y 0 over Pub.g_imageBlackTime with an OutQuart ease, and the
            // scene loads only when that slide completes; with no cover the scene loads at once.
            imgBlack.transform.DOLocalMoveY(0f, Pub.g_imageBlackTime).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                SceneManager.LoadScene(scene);
            });
        }
        else
        {
            //未找到该物体
            SceneManager.LoadScene(scene);

        }

    }

    //带特效使用关卡Key切换场景
    public void ReplaceSceneKeyWithEffect(string sceneKey)
    {
        // Unlike ReplaceSceneWithEffect, only Canvas/ImageBlack is tried, and the key goes through
        // the level table to get the scene name before loading.
        GameObject imgBlack = GameObject.Find("Canvas/ImageBlack");
        if (imgBlack)
        {

            imgBlack.transform.DOLocalMoveY(0f, Pub.g_imageBlackTime).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                SceneManager.LoadScene(Pub.g_levelConfig.GetItem(sceneKey).Scene);
            });
        }
        else
        {
            //未找到该物体
            SceneManager.LoadScene(Pub.g_levelConfig.GetItem(sceneKey).Scene);

        }

    }


    //方向转换为Vecter2
    public Vector2 DirectionToVecter2(Direction dir)
    {
        if (dir == Direction.Left)
        {
            return Vector2.left;
        }
        else if (dir == Direction.Right)
        {
            return Vector2.right;
        }
        else if (dir == Direction.Up)
        {
            return Vector2.up;
        }
        else if (dir == Direction.Down)
        {
            return Vector2.down;
        }
        // Any value other than the four directions yields Vector2.zero.
        return Vector2.zero;
    }



    //获取到当前关卡信息
    public LevelItem getLevelInfo()
    {
        // The current level key comes from Pub.g_currentLevel.
        return Pub.g_levelConfig.GetItem(Pub.g_currentLevel);
    }

    public LevelItem getLevelInfo(string key)
    {
        return Pub.g_levelConfig.GetItem(key);
    }
    //从记录里面获取通关的最大关卡
    public string GetMaxLevelFormData()
    {
        // A save slot is one PlayerPrefs string under data_save_ plus the slot index, holding six
        // '|'-separated fields: max level, value, specials, spend time, exit win and achievement
        // tip, as in 5|120|0,1,0|3600|0|1. Every reader indexes that split, so the record must
        // exist with enough fields; an absent key reads as an empty string that splits into a
        // single empty field.
        return PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|')[0];


    }
    //从记录中获取金币数值
    public string GetValueFromData()
    {
        return PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|')[1];

    }
    /// <summary>
    /// 从记录中获取所有的特殊信息
    /// </summary>
    public string GetSpectialsFromData()
    {
        return PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|')[2];

    }
    //从记录中获取特殊信息的统计
    public int GetSpectialNumberFromData()
    {
        // Specials is a comma list of flags, and only entries exactly equal to 1 are counted, so
        // 0,1,1 gives 2.
        string[] list = GetSpectialsFromData().Split(',');
        int number = 0;
        foreach (string item in list)
        {
            if (item == "1")
            {
                number++;
            }
        }
        return number;
 
    }
    //从记录中获取时间
    public string GetSpendTimeFromData()
    {
        string [] fields = PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|');
        Debug.Log("获取时间" + fields[3]);
        return fields[3];
    }

    public string GetExitWinFromData()
    {

        return PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|')[4];

    }
    

    public string GetAchievementTipFromData()
    {

        return PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|')[5];

    }

    /// <summary>
    /// 更新记录
    /// </summary>
    public void UpdateDate(string maxLevel, string value, string spectials, string spendTime,string exitWin, string achievementTip)
    {

        // Writes the whole record at once, which is how a slot gets all six fields; no value may
        // contain '|', or the fields after it would shift on the next read.
        string content = maxLevel + "|" + value + "|" + spectials + "|" + spendTime + "|" + exitWin + "|" + achievementTip;


        PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, content);
    }

    /// <summary>
    /// 只更新最大关卡
    /// </summary>
    public void UpdateDataMaxLevel(string maxLevel)
    {

        // Each single-field updater reads the record, replaces one field and writes all six back,
        // so the record must already hold six fields; anything beyond the sixth is dropped.
        string[] fields = PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|');


        string content = maxLevel + "|" + fields[1] + "|" + fields[2] + "|" + fields[3] + "|" + fields[4] + "|" + fields[5];
        PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, content);
    }

    /// <summary>
    /// 只更新value
    /// </summary>
    public void UpdateDateValue(string value)
    {

        string[] fields = PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|');


        string content = fields[0] + "|" + value  + "|" + fields[2] + "|" + fields[3] + "|" + fields[4] + "|" + fields[5];
        PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, content);
    }

    /// <summary>
    /// 只更新特殊信息
    /// </summary>
    public void UpdateDataSpetials(string specitals)
    {

        string[] fields = PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|');

        string content = fields[0] + "|" + fields[1] + "|" + specitals + "|" + fields[3] + "|" + fields[4] + "|" + fields[5];
        PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, content);
    }

    /// <summary>
    /// 只更新总的花费时间
    /// </summary>
    public void UpdateDataSpendTime(string spendTime)
    {

        string[] fields = PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|');

        string content = fields[0] + "|" + fields[1] + "|" + fields[2] + "|" + spendTime + "|" + fields[4] + "|" + fields[5];
        PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, content);
    }


    /// <summary>
    /// 只更新退出前是否胜利
    /// </summary>
    public void UpdateExitWin(string exitWin)
    {

        string[] fields = PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|');

        string content = fields[0] + "|" + fields[1] + "|" + fields[2] + "|" + fields[3] + "|" + exitWin + "|" + fields[5];
        PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, content);
    }


    /// <summary>
    /// 只更新成就解锁提示
    /// </summary>
    public void UpdateDataAchievementTip(string achievementTip)
    {

        string[] fields = PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|');

        string content = fields[0] + "|" + fields[1] + "|"+ fields[2] + "|" + fields[3] + "|"+ fields[4] + "|" + achievementTip;
        PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, content);
    }


    public void UpdateDataSingleSpecial(int index)
    {
        string specials = GetSpectialsFromData();
        Debug.Log("specials = " + specials);

        // Sets one flag and keeps the rest: 0,0,0 with index 1 becomes 0,1,0, after the loop, and
        // removing the last comma gives 0,1,0. The index must lie inside the list.
        string[] speciList = specials.Split(',');
        speciList[index] = "1";
        string NewString = "";
        foreach (string item in speciList)
        {
            NewString += item + ",";
        }
        NewString = NewString.Remove(NewString.LastIndexOf(","), 1);
        Debug.Log("NewString = " + NewString);
        UpdateDataSpetials(NewString);

    }



    public bool getSpecialIfExistFromData(int index)
    {
        string specials = GetSpectialsFromData();
        string[] speciList = specials.Split(',');
        // True only when the flag at index is exactly 1; the index must lie inside the list.
        if (speciList[index] == "1")
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    //基础音乐填播放系统
    public void PlayAudio(AudioClip clip, GameObject obj, float vol = 1)
    {
        // An ObjectSpectialAudio on the object replaces both the clip and the volume passed in; if
        // no clip remains, nothing plays.
        ObjectSpectialAudio osa = obj.GetComponent<ObjectSpectialAudio>();
        if (osa)
        {
            clip = osa.getClip();
            vol = osa.getVol();

        }
        if (clip)
            AudioManager.Instance.Play(clip, vol);
    }

    public void PlayObjectEffectWithCheck(GameObject effect, GameObject obj, float scale = 1, int offSetX = 0, int offSetY = 0, float lastTime = 1)
    {
        Debug.Log("PlayObjectEffectWithCheck");
        // An ObjectSpectialEffect on the object overrides the effect and all four placement values
        // together; if the resulting effect is null, nothing is spawned.
        ObjectSpectialEffect ose = obj.GetComponent<ObjectSpectialEffect>();
        if (ose)
        {
            effect = ose.getEffect();
            scale = ose.getScale();
            offSetX = ose.getOffSetX();
            offSetY = ose.getOffSetY();
            lastTime = ose.getLastTime();

        }
        if (effect)
        {
            ShowObjectEffect(effect, obj.transform, scale, offSetX, offSetY, lastTime);
        }
    }

    public void PlayUIEffectWithCheck(GameObject effect, GameObject obj, float scale = 1, int offSetX = 0, int offSetY = 0, float lastTime = 1)
    {
        Debug.Log("PlayUIEffectWithCheck");
        // Same override rule as PlayObjectEffectWithCheck, but the effect is placed on the UI
        // through ShowUIEffect.
        ObjectSpectialEffect ose = obj.GetComponent<ObjectSpectialEffect>();
        if (ose)
        {
            effect = ose.getEffect();
            scale = ose.getScale();
            offSetX = ose.getOffSetX();
            offSetY = ose.getOffSetY();
            lastTime = ose.getLastTime();

        }

        if (effect)
        {
            ShowUIEffect(effect, obj.transform, scale, offSetX, offSetY, lastTime);
        }
    }
    public void ToAnotherUI(GameObject from, GameObject to, AudioClip clip)
    {

        // The two steps run one after the other: from shrinks to 0 in 0.1 s, then to grows to full
        // size in 0.3 s with an overshooting OutBack ease; the sound plays at the start.
        Sequence seq_s = DOTween.Sequence();
        seq_s.Append(from.transform.DOScale(0f, 0.1f));
        seq_s.Append(to.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack));
        AudioManager.Instance.Play(clip);

    }

    public string TimeToString(float timeSpend)
    {

        // Whole seconds are split into hours, minutes and seconds, dropping the fraction: 3725.9
        // gives 1, 2 and 5 and prints 1:02'05''.
        int hour = (int)timeSpend / 3600;
        int minutes = ((int)timeSpend - hour * 3600) / 60;
        int seconds = (int)timeSpend - hour * 3600 - minutes * 60;

        // D2 pads minutes and seconds to two digits; D1 sets only a minimum, so 12 hours still
        // print as 12.
        string formatStr = "{0:D1}:{1:D2}'{2:D2}''";
        return String.Format(formatStr, hour, minutes, seconds);

    }

    /// <summary>
    /// Random.Range with ints excludes max. The result is redrawn until it differs from the value
    /// returned by the previous call on this instance, unless the range holds one value only.
    /// </summary>
    public int randomNotRepeat(int min,int max)
    {
        int rand = UnityEngine.Random.Range(min, max);
        // A repeat of the previous result is redrawn by recursion: with min 0, max 3 and a last
        // value of 2, a draw of 2 is thrown away. Ranges holding a single value are exempt, since
        // they could never produce anything else.
        if (lastRandom == rand && max - min > 1)
        {
            rand = randomNotRepeat(min, max);
        }
        lastRandom = rand;
        return rand;
    }


    public Texture2D DeCompress(Texture2D source)
    {
        // Blitting into a temporary render texture and reading it back gives a CPU-readable
        // Texture2D even when the source is compressed or not readable; Linear read/write avoids
        // an sRGB conversion on the copy.
        RenderTexture renderTex = RenderTexture.GetTemporary(
                    source.width,
                    source.height,
                    0,
                    RenderTextureFormat.Default,
                    RenderTextureReadWrite.Linear);

        Graphics.Blit(source, renderTex);
        // The active render texture is swapped in for ReadPixels and restored afterward so other
        // rendering is unaffected, and the temporary texture is returned to the pool.
        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = renderTex;
        Texture2D readableTexture = new Texture2D(source.width, source.height);
        readableTexture.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
        // Apply uploads the read pixels so the new texture can be drawn.
        readableTexture.Apply();
        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(renderTex);
        return readableTexture;
    }
    // 纹理转为精灵
    public Sprite Texture2DToSprite(Texture2D self)
    {
        var rect = new Rect(0, 0, self.width, self.height);
        // The sprite covers the whole texture with its pivot in the center, at the default pixels
        // per unit of Sprite.Create.
        var pivot = 0.5f * Vector2.one;
        return Sprite.Create(self, rect, pivot);
    }
    public Texture2D TextureToTexture2D(Texture texture)
    {
        // Same readback as DeCompress, but into an RGBA32 texture without mipmaps, through a
        // temporary render texture with a 32-bit depth buffer.
        Texture2D texture2D = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
        RenderTexture currentRT = RenderTexture.active;
        RenderTexture renderTexture = RenderTexture.GetTemporary(texture.width, texture.height, 32);
        Graphics.Blit(texture, renderTexture);

        RenderTexture.active = renderTexture;
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture2D.Apply();

        RenderTexture.active = currentRT;
        RenderTexture.ReleaseTemporary(renderTexture);
        return texture2D;
    }

    public int LanguageToIndex(string lang)
    {
        // Inverse of IndexToLanguage over the same five languages; tchinese and any other name
        // give -1.
        if (lang == "english")
        {
            return 0;
        }
        if (lang == "schinese")
        {
            return 1;
        }
        if (lang == "russian")
        {
            return 2;
        }
        if (lang == "koreana")
        {
            return 3;
        }
        if (lang == "japanese")
        {
            return 4;
        }
        return -1;
    }


    public string IndexToLanguage(int index)
    {
        // Index 0 to 4 maps back to the language names LanguageToIndex uses; anything else returns
        // an empty string.
        if (index == 0)
        {
            return "english";
        }
        if (index == 1)
        {
            return "schinese";
        }
        if (index == 2)
        {
            return "russian";
        }
        if (index == 3)
        {
            return "koreana";
        }
        if (index == 4)
        {
            return "japanese";
        }
        return "";
    }

    public void ChangeLanguage(string lang)
    {
        // The language is stored first because the text load and the sprite lookups in GetSprite
        // read Pub.g_curLanguage. The old table is cleared and reloaded before the three
        // broadcasts, so listeners that refresh on Text, Image or Sprite read the new language.
        Pub.g_curLanguage = lang;

        Pub.g_textConfig.ClearHash();
        new ConfigManager().LoadTextConfig();
        EventCenter.Broadcast(NotificationEventType.Text);
        EventCenter.Broadcast(NotificationEventType.Image);
        EventCenter.Broadcast(NotificationEventType.Sprite);

    }

    //正确的方法应该是加在PC端，对游戏进行后台监听
    public bool IsHack()
    {
        // In develop mode the check is skipped. Otherwise Pub.g_hackNumber records which test
        // failed: 1 when Steam did not initialize, 2 when the Steam ID prints as an empty string.
        if (Pub.g_develop)
        {
            return false;
        }
        if (!SteamManager.Initialized)
        {
            Pub.g_hackNumber = 1;
            return true;
        }
        if (SteamManager.Initialized)
        {
            string name = SteamFriends.GetPersonaName();
            Debug.Log("获取的名字为" + name);
            if (SteamUser.GetSteamID().ToString() == "")
            {
                Pub.g_hackNumber = 2;
                return true;

            }
        }
        return false;
    }

    //是否基于云存档
    public bool IsBasedOnCloud()
    {
        // The flag file is read from the process's current directory. With no file the answer is
        // true; with a file, only true, TRUE or True, each optionally followed by one newline,
        // give true, and any other content gives false.
        string rootPath = Directory.GetCurrentDirectory();
        if (new FileInfo(rootPath + "//based_on_cloud.txt").Exists)
        {
            string content = File.ReadAllText(rootPath + "//based_on_cloud.txt");
            if (content == "true" || content == "TRUE" || content == "True" || content == "true\n" || content == "TRUE\n" || content == "True\n")
            {
                return true;
            }
            else
            {

                return false;
            }

        }

        return true;

    }

    public void UnlockArchievementByLevel(string level)
    {
    }

    public void UnlockArchievement(string name)
    {
        Debug.LogError("解锁成就" + name);

        // SetAchievement only marks the achievement in the local stats; StoreStats then sends the
        // stats to Steam.
        SteamUserStats.SetAchievement(name);
        SteamUserStats.StoreStats();
    }
}
