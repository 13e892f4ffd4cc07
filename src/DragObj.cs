/*
 * Lets the mouse drag an object that has a BoxCollider2D. OnMouseDown records the grab offset,
 * Update moves the object under the cursor while the left button is held, and releasing the button
 * ends the drag and can snap the object back to where the drag began. A custom cursor shows during
 * a drag, and also on hover when isOnEnter is set; the default cursor returns on release, on exit
 * and on destroy.
 */
using UnityEngine;

public class DragObj : MonoBehaviour
{
    public bool noX;
    public bool noY;

    /// <summary>
    /// Right limit on x, used only when boundry is set.
    /// </summary>
    public float maxBoundryRight = 500;
    /// <summary>
    /// Cursor hotspot, in texture pixels.
    /// </summary>
    public float pointX = 95;
    public float pointY = 5;

    public bool boundry;

    bool IsDrag = false;
    Vector3 offset;
    Vector3 screenPoint;
    Vector3 lastOriginalPos;
    public bool original;
    /// <summary>
    /// Makes the start position be saved once per drag, on its first held frame.
    /// </summary>
    bool originalPosSaved = false;

    public Texture2D cursorTexture;
    public bool isOnEnter = false;

    private void Update()
    {
        if (!GetComponent<BoxCollider2D>())
        {
            return;
        }

        // The z value keeps the object's depth, so the mouse maps back to the object's own plane;
        // OnMouseDown uses the value saved by the last Update.
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);

        if (Input.GetKey(KeyCode.Mouse0) && IsDrag)
        {
            Cursor.SetCursor(cursorTexture, new Vector2(pointX, pointY), CursorMode.Auto);

            if (!originalPosSaved)
            {
                lastOriginalPos = gameObject.transform.position;
                originalPosSaved = true;
            }

            // Zeroing the player's velocity stops physics from pulling it away while it is held.
            if (gameObject.tag == Pub.STRING_TAG_PLAYER && GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            }

            Vector3 currentScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            // Adding the offset keeps the grab point under the cursor. For example, with the
            // object at x 2.5 and the mouse at x 3, the offset is -0.5, so the object stays 0.5
            // left of the cursor.
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(currentScreenSpace) + offset;
            if (noX)
            {
                curPosition = new Vector3(transform.position.x, curPosition.y, curPosition.z);
            }
            if (noY)
            {
                curPosition = new Vector3(curPosition.x, transform.position.y, curPosition.z);
            }

            if (boundry)
            {
                // With boundry set, y is held between 0 and 13 and x has only a right limit; for
                // example, a drag to y 15 stops at 13.
                if (curPosition.y > 13)
                {
                    curPosition = new Vector3(curPosition.x, 13, curPosition.z);
                }

                if (curPosition.y < 0)
                {
                    curPosition = new Vector3(curPosition.x, 0, curPosition.z);
                }

                if (curPosition.x > maxBoundryRight)
                {
                    curPosition = new Vector3(maxBoundryRight, curPosition.y, curPosition.z);
                }
            }

            transform.position = curPosition;
        }

        if (Input.GetKeyUp(KeyCode.Mouse0) && IsDrag)
        {
            IsDrag = false;

            if (original)
            {
                // With original set, the object returns to the position saved at the start of the
                // drag.
                gameObject.transform.position = lastOriginalPos;
            }

            // Clearing this lets the next drag save its own start position.
            originalPosSaved = false;

            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

    void OnMouseDown()
    {
        IsDrag = true;
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    void OnMouseUp()
    {
        
    }

    private void OnMouseEnter()
    {

        if (isOnEnter)
        {
            Cursor.SetCursor(cursorTexture, new Vector2(pointX, pointY), CursorMode.Auto);
        }
    }

    private void OnMouseExit()
    {
        if (isOnEnter)
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

    private void Start()
    {
        if(cursorTexture == null)
        {
            cursorTexture = Resources.Load<Texture2D>("Images/Scene/cursor");
        }
    }

    private void OnDestroy()
    {
        // Restores the default cursor in case the object is removed during a drag or a hover.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
