/*
 * Destroys the assigned disapareUI object when an enemy-tagged collider enters this trigger; once
 * it is destroyed, the reference tests false and later entries do nothing.
 */
using UnityEngine;
/// <summary>
/// 假的ui 挡住主角，全游戏唯一一个特殊的
/// </summary>
public class FalseUIScript : MonoBehaviour
{
    public GameObject disapareUI;

    [Space]
    public GameObject profebCrash;

    public float scale;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == Pub.STRING_TAG_ENEMY)
        {

            if (disapareUI)
            {
                Destroy(disapareUI);
            }
        }
    }

}
