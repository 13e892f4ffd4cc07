using System;
using System.Collections.Generic;
using UnityEngine;
using static Pub;
//此脚本控制所有盒子脚本，当player处于列表中一个区
//当处于这片区域，该区域对应的BoxAndJump才启用
//其他区域BoxAndJump禁用
public class BoxAndJumpOne : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Every entry needs bj set, or Update throws each frame.
    /// </summary>
    public List<BoxAndJumpInfo> list;

    // Use this for initialization
    void Start()
    {
        if (player == null)
        {
            player = GameObject.Find("Player");
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach (var item in list)
        {
            // Strict bounds: at x equal to l or r the box is disabled. Overlapping spans enable
            // several boxes at once.
            if (player.transform.position.x > item.l && player.transform.position.x < item.r)
            {
                //启用 允许禁用
                item.bj.enabled = true;
            }
            else
            {
                item.bj.enabled = false;
            }
        }
    }
}



[Serializable]
//信息
public class BoxAndJumpInfo
{
    //盒子
    public BoxAndJump bj;
    //左右边界
    public float l;
    public float r;
}
