/*
 * Runs the FileTools steps in the order a user clicks them. Select reads the dated list under
 * defaultPath, Content sorts the downloaded pictures into per-player folders and writes the
 * achievement list, and JPG copies the pictures and the list into gamePath. Each step works on the
 * files the step before it left behind.
 */
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PackingToolTests : GameTest
    {
        // B10: the packing tool reads the day's list, makes a folder for each player holding their downloaded
        // pictures, writes the achievement list, then copies the pictures and the list into the game's resources.
        // Without a date it says so.
        [Fact]
        public void ToolPacksTheDaysAchievementsIntoTheGame()
        {
            string custom = Folder + "/custom/", downloads = Folder + "/downloads/", game = Folder + "/game/";
            Directory.CreateDirectory(custom + "0501");
            File.WriteAllText(custom + "0501/文本.txt", "123|Ann|T1|C1|1\r\n123|Ann|T3|C3|3\r\n456|Bo|T2|C2|2\r\n");
            Directory.CreateDirectory(downloads);
            File.WriteAllText(downloads + "123_1_img.jpg", "1");
            File.WriteAllText(downloads + "456_2_img.jpg", "2");
            FileTools tool = null;
            Text error = null, content = null;
            InputField date = null;
            Host.Build(() =>
            {
                tool = new GameObject("FileTools").AddComponent<FileTools>();
                tool.defaultPath = custom;
                tool.downloadPath = downloads;
                tool.gamePath = game;
                date = new GameObject("InputDate").AddComponent<InputField>();
                tool.inputDate = date.gameObject;
                tool.textFile = new GameObject("TextFile").AddComponent<Text>().gameObject;
                error = new GameObject("TextError").AddComponent<Text>();
                tool.textError = error.gameObject;
                content = new GameObject("TextContent").AddComponent<Text>();
                tool.textContent = content.gameObject;
            });
            Host.Frame();

            // With the date field still empty, Select only reports the missing date.
            tool.OnClickSelect();
            Host.Frame();
            Assert.Equal("没写日期", error.text);

            Host.Type(date, "0501");
            tool.OnClickSelect();
            // The shown content has the file's \r\n line ends turned into \n.
            Assert.Equal("123|Ann|T1|C1|1\n123|Ann|T3|C3|3\n456|Bo|T2|C2|2\n", content.text);
            tool.OnClickContent();
            Assert.Equal("1", File.ReadAllText(custom + "0501/Ann_123/123_1_img.jpg"));
            Assert.Equal("2", File.ReadAllText(custom + "0501/Bo_456/456_2_img.jpg"));
            // The pictures are moved, not copied: downloads is empty afterwards, and each picture
            // sits in a folder named name_id.
            Assert.Empty(Directory.GetFiles(downloads));
            // There is one CUSTOM_id_index line for each list line, including 123_3, which had no
            // picture.
            Assert.Equal("CUSTOM_123_1,\nCUSTOM_123_3,\nCUSTOM_456_2,\n", File.ReadAllText(custom + "0501/成就文本.txt"));

            tool.OnClickJPG();
            Host.Frame();
            Assert.Equal("复制到游戏目录成功", error.text);
            Assert.Equal("2", File.ReadAllText(game + "0501/456_2_img.jpg"));
            // The list lands in the game folder as text_data.bytes with unchanged content.
            Assert.Equal(File.ReadAllText(custom + "0501/文本.txt"), File.ReadAllText(game + "0501/text_data.bytes"));
        }
    }
}
