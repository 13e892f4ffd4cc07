/*
 * Builds the achievement boards from the text resource Images/Achievement/text_data when DoStart
 * is called. Each kept line becomes a TextData row, and three passes then merge the rows by
 * steamID into AchievementData entries. Each entry gets a prefab instance on a board of 15, and
 * each of its three slots is either filled through AchievementBox.SetContent or hidden. An Order
 * broadcast 1.5 s later lets listeners such as AchievementBoxLoc and OrderScript rearrange the new
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System;

public class AchievementReady : MonoBehaviour
{
    /// <summary>
    /// Holds the raw rows in file order, one per kept line. The three merge passes below each read
    /// the whole list.
    /// </summary>
    List<TextData> listTextData = new List<TextData>();         //读取文本，进行对象的创建，不同序号对应更加详细的内容
    List<AchievementData> listAchievementData = new List<AchievementData>();        //文本创建的对象，负责之后的生成

    public GameObject prefab;
    public GameObject plant;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Runs from the delayed Invoke at the end of DoStart. Order reaches every subscribed listener,
    /// including AchievementBoxLoc.DoReLoc and OrderScript.Order.
    /// </summary>
    private void BoardCast()
    {
        EventCenter.Broadcast(NotificationEventType.Order);
    }

    //加载文字内容
    public void DoStart()
    {
        //按行分割
        string[] lines = Resources.Load<TextAsset>("Images/Achievement/text_data").text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        //先创建对象组，然后之后进行内容的修改
        foreach (string line in lines)
        {
            // Empty lines (such as after the file's last line break) and lines that start with '-'
            // are skipped. Any other line needs at least five '|' fields, or the split below throws.
            if (line != "" && line.IndexOf('-') != 0)
            {
                // The fields are steamID|name|title|content|index, and any extra fields are
                // ignored. The index stays a string and is compared with "1", "2" and "3", so a
                // row with any other index joins no entry.
                string[] fields = line.Split('|');
                TextData textData = new TextData();
                textData.steamID = fields[0];
                textData.name = fields[1];
                textData.title = fields[2];
                textData.content = fields[3];
                textData.index = fields[4];

                listTextData.Add(textData);
            }
        }

        Debug.Log("总个数：" + listTextData.Count);


        //先进行初步的基本信息的创建
        for (int i = 0; i < listTextData.Count; i++)
        {
            //只进行index=3的添加
            if (listTextData[i].index == "3")
            {
                // Every index "3" row opens its own entry. Two such rows with one steamID give two
                // entries, and the later passes fill only the first of them.
                AchievementData data = new AchievementData();
                data.steamID = listTextData[i].steamID;
                data.name = listTextData[i].name;

                data.achievement3.title = listTextData[i].title;
                data.achievement3.content = listTextData[i].content;

                listAchievementData.Add(data);
            }
        }

        for (int i = 0; i < listTextData.Count; i++)
        {
            if (listTextData[i].index == "2")
            {
                //开始扫描内容，有则进行添加，无则直接新nm增
                bool found = false;
                // This is a linear search by steamID. The break means only the first match is
                // updated, so a second "2" row for the same id overwrites the first row's title
                // and content.
                foreach(AchievementData ad in listAchievementData)
                {
                    //扫到了修改，否则新建
                    if (ad.steamID == listTextData[i].steamID)
                    {
                        ad.achievement2.title = listTextData[i].title;
                        ad.achievement2.content = listTextData[i].content;

                        found = true;
                        break;
                    }
                }
                //扫描之后未建新的
                if (!found)
                {
                    //缺失步骤，建对象
                    AchievementData data = new AchievementData();
                    data.steamID = listTextData[i].steamID;
                    data.name = listTextData[i].name;

                    data.achievement2.title = listTextData[i].title;
                    data.achievement2.content = listTextData[i].content;

                    listAchievementData.Add(data);
                }
            }
        }


        // This pass merges the same way for slot 1. Because it runs last, entries it creates come
        // after all the entries from the earlier passes.
        for (int i = 0; i < listTextData.Count; i++)
        {
            if (listTextData[i].index == "1")
            {
                //开始扫描内容，有则进行添加，无则直接新nm增
                bool found = false;
                foreach (AchievementData ad in listAchievementData)
                {
                    //扫到了修改，否则新建
                    if (ad.steamID == listTextData[i].steamID)
                    {
                        ad.achievement1.title = listTextData[i].title;
                        ad.achievement1.content = listTextData[i].content;

                        found = true;
                        break;
                    }
                }
                //扫描之后未建新的
                if (!found)
                {
                    //缺失步骤，建对象
                    AchievementData data = new AchievementData();
                    data.steamID = listTextData[i].steamID;
                    data.name = listTextData[i].name;

                    data.achievement1.title = listTextData[i].title;
                    data.achievement1.content = listTextData[i].content;

                    listAchievementData.Add(data);
                }
            }
        }


        //更新后，对集合进行开始赋值上去，并且会出现没有的就会赋值为空
        for (int i = 0; i < listAchievementData.Count; i++)
        {
            // Each board holds fifteen entries: i = 0 to 14 go to child 0 of plant, and i = 31
            // goes to child 2. plant needs a child for every started group of 15, or GetChild
            // throws.
            int boardIndex = i / 15;

            //创建实体
            GameObject playerInfo = Instantiate(prefab, this.transform);
            playerInfo.name = "PlayerSteamInfo_" + listAchievementData[i].steamID + "_" + listAchievementData[i].name;
            // Moves the instance from this object into the Achievements child of the chosen board.
            playerInfo.transform.parent = plant.transform.GetChild(boardIndex).Find("Achievements");

            //挂上各个的创建信息
            Transform a1 = playerInfo.transform.Find("Achievement1");
            Transform a2 = playerInfo.transform.Find("Achievement2");
            Transform a3 = playerInfo.transform.Find("Achievement3");

            //通过title来进行成就信息的假如

            if (listAchievementData[i].achievement1.title != null)
            {
                // A slot is filled only if a row set its title. The enum name is built as
                // CUSTOM_<steamID>_1 and parsed ignoring case, so a steamID with no matching
                // GameAchievement member makes Enum.Parse throw. That ends DoStart before later
                // entries are built and before the broadcast is scheduled.
                a1.Find("AchievementBox").GetComponent<AchievementBox>().SetContent(listAchievementData[i].steamID, listAchievementData[i].name, "1", listAchievementData[i].achievement1.title, listAchievementData[i].achievement1.content, (GameAchievement)Enum.Parse(typeof(GameAchievement), "CUSTOM_" + listAchievementData[i].steamID + "_1",true));
            }
            else
            {
                //没法获取则直接干掉自身
                a1.gameObject.SetActive(false);
            }

            if (listAchievementData[i].achievement2.title != null)
            {
                a2.Find("AchievementBox").GetComponent<AchievementBox>().SetContent(listAchievementData[i].steamID, listAchievementData[i].name, "2", listAchievementData[i].achievement2.title, listAchievementData[i].achievement2.content, (GameAchievement)Enum.Parse(typeof(GameAchievement), "CUSTOM_" + listAchievementData[i].steamID + "_2", true));
            }
            else
            {
                //没法获取则直接干掉自身
                a2.gameObject.SetActive(false);
            }

            if (listAchievementData[i].achievement3.title != null)
            {
                a3.Find("AchievementBox").GetComponent<AchievementBox>().SetContent(listAchievementData[i].steamID, listAchievementData[i].name, "3", listAchievementData[i].achievement3.title, listAchievementData[i].achievement3.content, (GameAchievement)Enum.Parse(typeof(GameAchievement), "CUSTOM_" + listAchievementData[i].steamID + "_3", true));
            }
            else
            {
                //没法获取则直接干掉自身
                a3.gameObject.SetActive(false);
            }


        }

        //1.5秒后再广播，不然获取不下来
        Invoke("BoardCast", 1.5f);

    }
}
