/*
 * Moves a block's look and rules between object and word forms, and reports its facing to its
 * first child while it is moving. Update runs only while IsMoving is set, turns each frame's
 * change in position into a unit direction, and passes any new direction to the child's
 * PushDirection. Transform and TransformToText both rebuild child 0 from a template object,
 * copying its sprite, scale, AnimScript and PushDirection. Transform removes the word components
 * and uses the Default layer; TransformToText adds them and uses the PushText layer. Both need a
 * PushNeverTransform component and return early while it is enabled.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class PushBlock : MonoBehaviour
{
    /// <summary>
    /// Other scripts set IsMoving; Update tracks direction only while it is true.
    /// </summary>
    public Vector2 LastPos { get => lastPos; set => lastPos = value; }
    public Vector2 CurrentPos { get => currentPos; set => currentPos = value; }
    public bool IsMoving { get => isMoving; set => isMoving = value; }
    public Vector2 Direction { get => direction; set => direction = value; }

    bool isMoving;
    SpriteRenderer sr;
    /// <summary>
    /// Starts equal to direction, so the child is only told about a facing once the block first
    /// moves somewhere other than right.
    /// </summary>
    Vector2 lastDirection = Vector2.right;
    Vector2 lastPos, currentPos;
    Vector2 direction = Vector2.right;

    // Start is called before the first frame update
    void Start()
    {
        // Both start at the spawn point, so the first moving frame compares against it.
        lastPos = this.transform.position;
        currentPos = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // While not moving, lastPos stays at the last position seen while moving.
        if (!IsMoving)
        {
            return;
        }
        // 检测朝向
        currentPos = this.transform.position;
        // 不谈论 Z轴
        if (lastPos.x < currentPos.x)
        {
            // X is checked before Y, so a step from (0,0) to (1,1) counts as right; with no
            // change, direction keeps its old value.
            direction = Vector2.right;
        }
        else if(lastPos.x > currentPos.x)
        {
            direction = Vector2.left;
        }
        else if(lastPos.y < currentPos.y)
        {
            direction = Vector2.up;
        }
        else if (lastPos.y > currentPos.y)
        {
            direction = Vector2.down;
        }
        // Each frame compares only against the previous frame's position.
        lastPos = currentPos;
        // 朝向改变的调用
        if (lastDirection != Direction)
        {
            // 同步走路的方向
            PushDirection pd = this.transform.GetChild(0).GetComponent<PushDirection>();
            // The child can lack a PushDirection, since Transform adds one only when the template
            // has one.
            if (pd)
            {
                pd.UpdateDirection(direction);
            }
            // Stored so the child hears about each change only once.
            lastDirection = Direction;
        }
    }

    /// <summary>
    /// name must be a child of the "Example" object, and it becomes this object's name, which
    /// TransformToText later uses as its lookup key.
    /// </summary>
    public void Transform(string name)
    {
        if (this.GetComponent<PushNeverTransform>().enabled)
        {
            return;
        }

        // 判断 身上 动画组件
        if (this.transform.GetChild(0).GetComponent<AnimScript>())
        {
            // The old animation and direction components come off before the template's versions
            // are added.
            Destroy(this.transform.GetChild(0).GetComponent<AnimScript>());
        }

        // 判断身上 方向组件
        if (this.transform.GetChild(0).GetComponent<PushDirection>())
        {
            Destroy(this.transform.GetChild(0).GetComponent<PushDirection>());
        }

        // The template is looked up by the name passed in, under the scene object "Example".
        Transform currentObj = GameObject.Find("Example").transform.Find(name);
        this.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = currentObj.GetComponent<SpriteRenderer>().sprite;
        this.transform.GetChild(0).transform.localScale = currentObj.transform.localScale;

        if (currentObj.GetComponent<AnimScript>())
        {
            // The new AnimScript takes the template's sprite list and frame interval.
            AnimScript animScript = this.transform.GetChild(0).gameObject.AddComponent<AnimScript>();
            animScript.animationSprites = currentObj.GetComponent<AnimScript>().animationSprites;
            animScript.interval = currentObj.GetComponent<AnimScript>().interval;
        }

        if (currentObj.GetComponent<PushDirection>())
        {
            PushDirection pd = this.transform.GetChild(0).gameObject.AddComponent<PushDirection>();
            pd.animationSpritesRight = currentObj.GetComponent<PushDirection>().animationSpritesRight;
            pd.animationSpritesLeft = currentObj.GetComponent<PushDirection>().animationSpritesLeft;
            pd.animationSpritesUp = currentObj.GetComponent<PushDirection>().animationSpritesUp;
            pd.animationSpritesDown = currentObj.GetComponent<PushDirection>().animationSpritesDown;

            pd.intervalRight = currentObj.GetComponent<PushDirection>().intervalRight;
            pd.intervalLeft = currentObj.GetComponent<PushDirection>().intervalLeft;
            pd.intervalUp = currentObj.GetComponent<PushDirection>().intervalUp;
            pd.intervalDown = currentObj.GetComponent<PushDirection>().intervalDown;
        }

        // Renamed here so that a later TransformToText finds the matching word template and enum
        // value.
        this.gameObject.name = name;

        // 注销词组件
        if (this.GetComponent<PushUsing>())
        {
            // Removing the word components stops the object from acting as text.
            Destroy(this.GetComponent<PushUsing>());
        }

        if (this.GetComponent<PushWord>())
        {
            Destroy(this.GetComponent<PushWord>());
        }

        if (this.GetComponent<PushScript>())
        {
            Destroy(this.GetComponent<PushScript>());
        }

        // Moved off any word layer.
        gameObject.layer = LayerMask.NameToLayer("Default");
    }

    /// <summary>
    /// Unlike Transform, the template is found by the current name, and name is applied only at the
    /// end.
    /// </summary>
    public void TransformToText(string name)
    {
        if (this.GetComponent<PushNeverTransform>().enabled)
        {
            return;
        }

        // An object that is already an active word is left as is.
        if (this.GetComponent<PushWord>() && this.GetComponent<PushWord>().enabled)
        {
            return;
        }

        // 判断 身上 动画组件
        if (this.transform.GetChild(0).GetComponent<AnimScript>())
        {
            // Stops the old AnimScript's pending invokes before it is destroyed.
            this.transform.GetChild(0).GetComponent<AnimScript>().CancelInvoke();
            Destroy(this.transform.GetChild(0).GetComponent<AnimScript>());
        }

        // 判断身上 方向组件
        if (this.transform.GetChild(0).GetComponent<PushDirection>())
        {
            Destroy(this.transform.GetChild(0).GetComponent<PushDirection>());
        }

        // Keyed by the current name, so "WordExample" needs a child with that name.
        Transform currentObj = GameObject.Find("WordExample").transform.Find(this.gameObject.name);
        Debug.Log("怎么回事" + this.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        this.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = currentObj.GetComponent<SpriteRenderer>().sprite;
        Debug.Log("赋值后" + this.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        this.transform.GetChild(0).transform.localScale = currentObj.transform.localScale;

        if (currentObj.GetComponent<AnimScript>())
        {
            AnimScript anim = this.transform.GetChild(0).gameObject.AddComponent<AnimScript>();
            anim.animationSprites = currentObj.GetComponent<AnimScript>().animationSprites;
            anim.interval = currentObj.GetComponent<AnimScript>().interval;
        }

        if (currentObj.GetComponent<PushDirection>())
        {
            PushDirection pd = this.transform.GetChild(0).gameObject.AddComponent<PushDirection>();
            pd.animationSpritesRight = currentObj.GetComponent<PushDirection>().animationSpritesRight;
            pd.animationSpritesLeft = currentObj.GetComponent<PushDirection>().animationSpritesLeft;
            pd.animationSpritesUp = currentObj.GetComponent<PushDirection>().animationSpritesUp;
            pd.animationSpritesDown = currentObj.GetComponent<PushDirection>().animationSpritesDown;

            pd.intervalRight = currentObj.GetComponent<PushDirection>().intervalRight;
            pd.intervalLeft = currentObj.GetComponent<PushDirection>().intervalLeft;
            pd.intervalUp = currentObj.GetComponent<PushDirection>().intervalUp;
            pd.intervalDown = currentObj.GetComponent<PushDirection>().intervalDown;
        }
        // 判断添加 词
        if (!this.GetComponent<PushUsing>())
        {
            // Word components are added only when missing, so none is added twice.
            this.gameObject.AddComponent<PushUsing>();
        }
        if (!this.GetComponent<PushWord>())
        {
            this.gameObject.AddComponent<PushWord>();
        }
        if (!this.GetComponent<PushScript>())
        {
            PushScript script = this.gameObject.AddComponent<PushScript>();
            script.type = PushBoxWordType.A;
            // The current name must match a PushBoxWordA member, or Enum.Parse throws an
            // ArgumentException.
            script.typeA = (PushBoxWordA)Enum.Parse(typeof(PushBoxWordA), this.gameObject.name);
            Debug.Log("typeA = " + script.typeA);
        }

        // Renaming comes last because the parse above needs the old name.
        gameObject.layer = LayerMask.NameToLayer("PushText");
        this.gameObject.name = name;
    }
}
