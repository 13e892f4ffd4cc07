/*
 * When loading from a save, turns a hidden block into a solid, visible block that has already been
 * used.
 */
using UnityEngine;

public class InvisibleShow : MonoBehaviour
{

    private Sprite emptySprite;

    void Start()
    {
        // Needs a Treasure component on the same object, and reads it before the save check.
        emptySprite = this.gameObject.GetComponent<Treasure>().emptySprite; //定一个临时变量保存sprite，当触发时更换sprite


        if (Pub.g_save)
        {
            // The Default layer, no PlatformEffector2D and usedByEffector turned off together make
            // the collider block from every side.
            this.gameObject.layer = LayerMask.NameToLayer("Default");
            Destroy(this.gameObject.GetComponent<PlatformEffector2D>());
            this.gameObject.GetComponent<Collider2D>().usedByEffector = false;
            if (this.GetComponent<SpriteRenderer>())
            {
                this.GetComponent<SpriteRenderer>().enabled = true;
                foreach (Transform child in this.gameObject.transform)
                {
                    child.gameObject.SetActive(true);
                }
            }


            if (this.GetComponent<SpriteRenderer>() && emptySprite)
            {
                this.GetComponent<SpriteRenderer>().sprite = emptySprite;
   
                // Children are activated above and then removed here, but only when an empty
                // sprite exists.
                GM.Instance.RemoveAllChildren(this.gameObject); //移除所有子列表

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
