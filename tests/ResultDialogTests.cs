/*
 * Tests the level's result screens reached through GM: the defeat dialog from its prefab, level
 * 19's own defeat dialog, the win dialog's exit and the countdown timer. Each test seeds a save
 * record string, builds the global objects and, where needed, registers a dialog prefab. It then
 * calls GM or lets the timer run out, and reads the dialog under Canvas/UI, a saved record field
 * and the scenes requested from Host.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ResultDialogTests : LevelSceneTest
    {
        /// <summary>
        /// Builds a defeat dialog at scale zero, so a scale of Vector3.one shows it has been
        /// opened, with the named children, the coin Text and the two Buttons the tests reach by
        /// name.
        /// </summary>
        static GameObject LoseDialog(string name)
        {
            GameObject dialog = new GameObject(name);
            dialog.transform.localScale = Vector3.zero;
            foreach (string part in new[] { "ImageTextLose", "ImageFace", "TextValue", "TextNumberValuePlus" }) Child(dialog, part);
            NewText(dialog, "TextNumberValue");
            Child(dialog, "ButtonContinue").AddComponent<Button>();
            Child(dialog, "ButtonNext").AddComponent<Button>();
            return dialog;
        }

        // B5: the defeat dialog shows the coins and saves them plus 100, which it then shows; Next opens the next
        // panel, Continue plays the level again.
        [Fact]
        public void DefeatDialogPaysOutAndItsButtonsLead()
        {
            Host.Prefab("Prefabs/UI/DefeatDialog", () =>
            {
                GameObject lose = LoseDialog("DefeatDialog");
                lose.AddComponent<UIDefeatDialog>();
                return lose;
            });
            Host.Prefab("Prefabs/UI/NextDialog", () =>
            {
                GameObject next = new GameObject("NextDialog");
                next.transform.localScale = Vector3.zero;
                foreach (string part in new[] { "ImageNext", "TextNext", "TextNextNumber", "TextNextNumberValue", "TextValue", "TextNumberValue", "TextNumberValuePlus" })
                    Child(next, part);
                next.AddComponent<UINext>();
                return next;
            });
            Host.ActiveScene = "1_3";
            Pub.g_currentLevel = "3";
            // Field 1 of the record holds the 120 coins the dialog first shows.
            SeedRecord("3|120|0|0|0|0");
            Host.Build(() => NewGlobal());

            GM.Instance.DefeatDialog();
            Host.Frame();
            Transform dialog = DialogUnderUI("DefeatDialog");
            Text coins = dialog.Find("TextNumberValue").GetComponent<Text>();
            Assert.Equal("120", coins.text);
            // The save already holds 120 + 100 = 220, while the text still reads 120.
            Assert.Equal("220", RecordField(1));
            Host.Run(2f);
            // Within 2 s the text has caught up to 220 and the TextNumberValuePlus child is gone.
            Assert.Equal("220", coins.text);
            Assert.Null(dialog.Find("TextNumberValuePlus"));
            Assert.Equal(Vector3.one, dialog.localScale);

            Host.Click(dialog.Find("ButtonNext").GetComponent<Button>());
            Host.Run(0.4f);
            Assert.Equal(Vector3.one, DialogUnderUI("NextDialog").localScale);

            Host.Click(dialog.Find("ButtonContinue").GetComponent<Button>());
            // Continue asks for the active scene "1_3" again, the only scene requested.
            Assert.Equal(new[] { "1_3" }, Host.RequestedScenes);
            Assert.Empty(Host.Exceptions);
        }

        // B5: level 19 shows its own defeat dialog, already in the scene, instead of the prefab.
        [Fact]
        public void LevelNineteenShowsItsOwnDefeatDialog()
        {
            Host.ActiveScene = "1_19";
            Pub.g_currentLevel = "19";
            SeedRecord("19|40|0|0|0|0");
            GameObject dialog = null;
            Host.Build(() =>
            {
                NewGlobal();
                dialog = LoseDialog("DefeatDialog19");
                dialog.AddComponent<UIDefeatDialog19>();
            });
            Host.Frame();

            GM.Instance.DefeatDialog();
            Host.Run(0.4f);

            // Level 19's own dialog is opened to full scale, shows 40 and saves 40 + 100 = 140.
            Assert.Equal(Vector3.one, dialog.transform.localScale);
            Assert.Equal("40", dialog.transform.Find("TextNumberValue").GetComponent<Text>().text);
            Assert.Equal("140", RecordField(1));
            // No prefab clone is placed under Canvas/UI for this level.
            Assert.Equal(0, GameObject.Find("Canvas/UI").transform.childCount);
        }

        // B5: leaving through the win dialog saves the win for the hub, which loads once the curtain has closed.
        [Fact]
        public void WinDialogExitSavesTheWinAndGoesToTheHub()
        {
            Host.Prefab("Prefabs/UI/WinDialog", () =>
            {
                GameObject dialog = new GameObject("WinDialog");
                dialog.AddComponent<WinScript>();
                return dialog;
            });
            SeedRecord("3|0|0|0|0|0");
            Host.Build(() =>
            {
                NewGlobal();
                NewPlayer();
                Child(GameObject.Find("Canvas"), "ImageBlack");
            });
            GM.Instance.WinDialog();
            Host.Frame();
            WinScript win = DialogUnderUI("WinDialog").GetComponent<WinScript>();

            win.OnClickExit();
            // Field 4 is set to "1" at once, and no scene is requested until the 0.7 s wait has
            // passed.
            Assert.Equal("1", RecordField(4));
            Assert.Empty(Host.RequestedScenes);

            Host.Run(0.7f);
            Assert.Equal("Main", Host.RequestedScenes[0]);
            Assert.Empty(Host.Exceptions);
        }

        // B5: the countdown shows tenths, turns red under its threshold and, run out in the tank game, ends the
        // level with the defeat dialog 0.5 s later.
        [Fact]
        public void CountdownRunsOutAndEndsTheLevel()
        {
            PlainPrefab("Prefabs/UI/DefeatDialog");
            Color red = new Color(1f, 0f, 0f, 1f);
            Text time = null;
            Host.Build(() =>
            {
                NewGlobal().AddComponent<TankGlobal>().enabled = false;
                new GameObject("Camera");
                time = new GameObject("Time").AddComponent<Text>();
                time.gameObject.AddComponent<Timer>().timeTotle = 1f;
                TimerColor color = time.gameObject.AddComponent<TimerColor>();
                color.time = 0.5f;
                color.color = red;
            });

            // Timer total 1 s: after 0.25 s, 0.75 s remain, shown as "0.7", and the text is still
            // white above the 0.5 s threshold.
            Host.Frame(0.25f);
            Assert.Equal("0.7", time.text);
            Assert.Equal(Color.white, time.color);
            // 0.25 s remain, under 0.5, so the text shows "0.2" in red, but the level has not
            // ended yet.
            Host.Frame(0.5f);
            Assert.Equal("0.2", time.text);
            Assert.Equal(red, time.color);
            Assert.False(Pub.g_finish);

            // Time has run out: the text shows "0.0" and g_finish is set.
            Host.Frame(0.5f);
            Assert.Equal("0.0", time.text);
            Assert.True(Pub.g_finish);
            // At 0.4 s there is no defeat dialog yet; by 0.6 s there is one, which matches the 0.5
            // s delay.
            Host.Run(0.4f);
            Assert.Null(DialogUnderUI("DefeatDialog"));
            Host.Run(0.2f);
            Assert.NotNull(DialogUnderUI("DefeatDialog"));
            Assert.Empty(Host.Exceptions);
        }
    }
}
