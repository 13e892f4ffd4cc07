/*
 * Shows whether a word tile is part of an active rule through the alpha of its first child's
 * SpriteRenderer. The state comes from whether its PushUsing component is present and enabled. The
 * tile also logs its word value when it turns active.
 */
using UnityEngine;

public class PushWord : MonoBehaviour
{
    private SpriteRenderer sr;
    private bool lastIsActive = false;

    bool activeLock = true;
    // Start is called before the first frame update
    void Start()
    {
        sr = this.transform.GetChild(0).GetComponent<SpriteRenderer>();
        sr.sortingOrder = 3;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. The alpha is 1 when the tile is in use and 90/255, about 0.35,
        // otherwise; the colour's RGB stays as it is.
        if (this.GetComponent<PushUsing>() && this.GetComponent<PushUsing>().enabled)
        {
            sr.color=new Color(sr.color.r,sr.color.g,sr.color.b,1f);
        }
        else
        {
            sr.color=new Color(sr.color.r,sr.color.g,sr.color.b,90/255f);
        } 
    }

    public void CheckActive()
    {
        
        if (this.GetComponent<PushUsing>() && this.GetComponent<PushUsing>().enabled)
        {
            // Logs only on the call where the tile turns active, and only while
            // Pub.g_pushTextActiveLock is false. lastIsActive still becomes true under the lock,
            // so an activation that happens then is never logged later.
            if (!Pub.g_pushTextActiveLock)
            {
                if (!lastIsActive)
                {
                    if (this.GetComponent<PushScript>().type == PushBoxWordType.A)
                    {
                        Debug.Log("特效"+this.GetComponent<PushScript>().typeA);
                    }

                    if (this.GetComponent<PushScript>().type == PushBoxWordType.B)
                    {
                        Debug.Log("特效"+this.GetComponent<PushScript>().typeB);
                    }

                    if (this.GetComponent<PushScript>().type == PushBoxWordType.C)
                    {
                        Debug.Log("特效"+this.GetComponent<PushScript>().typeC);
                    }
                }
            }
            lastIsActive = true;
        }
        else
        {
            lastIsActive = false;
        } 
        
        
    }
    private void OnDisable()
    {
        if (sr)
        {
            sr.color=new Color(sr.color.r,sr.color.g,sr.color.b,1f);
        }
    }
}
