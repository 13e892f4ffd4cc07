using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HubTests : LevelSceneTest
    {
        GameObject player, oldPath, oldTrigger, newPath, winExitDialog;
        MainSceneScript hub;

        static GameObject Exit(string name, Vector3 at, Direction direction)
        {
            GameObject exit = new GameObject(name);
            exit.transform.position = at;
            exit.AddComponent<OutPipeDirection>().direction = direction;
            return exit;
        }

        /// <summary>A path piece that rises 3 units in 1 s when it is opened.</summary>
        static GameObject Path(string name)
        {
            return LevelScene.Mover(name, false, LevelScene.Step(ActionType.Move, 1f, y: 3f)).gameObject;
        }

        static GameObject Entrance(string stageKey)
        {
            GameObject entrance = new GameObject("Entrance" + stageKey);
            entrance.AddComponent<BoxCollider2D>();
            entrance.AddComponent<StartLevelScript>().stageKey = stageKey;
            return entrance;
        }

        /// <summary>The hub: 19 level exits; level 1's path opens through its trigger, level 19's directly.</summary>
        void BuildHub()
        {
            Host.Build(() =>
            {
                NewGlobal();
                player = NewPlayer();
                winExitDialog = Child(GameObject.Find("Canvas/UI"), "WinExitDialog");
                winExitDialog.transform.localScale = Vector3.zero;
                foreach (string name in new[] { "ImageTextWin", "ImageFace", "TextValue" }) Child(winExitDialog, name);
                NewText(winExitDialog, "TextNumberValue");
                Child(winExitDialog, "ButtonContinue").AddComponent<Button>();
                winExitDialog.AddComponent<UIWinExitDialog>();

                hub = new GameObject("MainScene").AddComponent<MainSceneScript>();
                hub.player = player;
                hub.ExitSelect = Exit("ExitSelect", new Vector3(-5f, 0f, 0f), Direction.Up).transform;
                hub.arrays = new StageKeyToExit[19];
                for (int i = 0; i < 19; i++)
                {
                    hub.arrays[i] = new StageKeyToExit { objs = new GameObject[0], arraySpecTrigger = new GameObject[0] };
                    hub.arrays[i].locExit = Exit("Exit" + (i + 1), new Vector3(10f * (i + 1), 2f, 0f), Direction.Right).transform;
                }
                oldPath = Path("OldPath");
                oldTrigger = new GameObject("OldTrigger");
                oldTrigger.AddComponent<TriggerScript>().arrayObjects = new[] { oldPath };
                hub.arrays[0].arraySpecTrigger = new[] { oldTrigger };
                newPath = Path("NewPath");
                hub.arrays[18].objs = new[] { newPath };
            });
        }

        // B3: back from a won level 2, the record opens every path up to 19 and clears the win, the win dialog shows
        // the coins, the player slides out of level 2's pipe and gets control back; an entrance then loads its level.
        [Fact]
        public void WinInLevelTwoReturnsThroughItsPipeAndAnEntranceLoadsItsLevel()
        {
            Pub.g_curLanguage = "english";
            Pub.g_currentLevel = "2";
            SeedRecord("3|50|0|0|1|0");
            BuildHub();
            GameObject entrance = null;
            Host.Build(() => entrance = Entrance("2"));
            GM.Instance.loadConfig();

            Host.Run(0.2f);
            Assert.Equal("19", RecordField(0));
            Assert.Equal("0", RecordField(4));
            Assert.Equal("50", winExitDialog.transform.Find("TextNumberValue").GetComponent<Text>().text);
            Assert.Equal(new Vector3(20f, 2f, 0f), player.transform.position);
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
            Assert.Equal(new Vector2(1.5f, 0f), body.velocity);
            Assert.True(player.GetComponent<Player>().GetIsStop());
            Assert.False(oldTrigger.activeSelf);
            Assert.Equal(3f, oldPath.transform.position.y, 3);
            Assert.InRange(newPath.transform.position.y, 0.1f, 1f);

            Host.Run(0.2f);
            Assert.Equal(Vector3.one, winExitDialog.transform.localScale);
            Host.Click(winExitDialog.transform.Find("ButtonContinue").GetComponent<Button>());
            Host.Run(0.2f);
            Assert.Equal(Vector3.zero, winExitDialog.transform.localScale);

            Host.Run(1f);
            Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
            Assert.Equal(Vector2.zero, body.velocity);
            Assert.False(player.GetComponent<Player>().GetIsStop());
            Assert.Equal(3f, newPath.transform.position.y, 3);

            Host.Run(0.4f);
            Host.Trigger(entrance, player);
            Assert.Equal(new[] { "1_2" }, Host.RequestedScenes);
            Assert.Empty(Host.Exceptions);
        }

        // B3: coming from the Select menu, the player leaves by its pipe; the stored max level's path opens with
        // its move and every earlier one at once, and nothing is written to the record.
        [Fact]
        public void ArrivalFromSelectAnimatesOnlyTheNewestPath()
        {
            Pub.g_currentLevel = "Select";
            SeedRecord("19|0|0|0|0|0");
            BuildHub();

            Host.Run(0.2f);
            Assert.Equal(new Vector3(-5f, 0f, 0f), player.transform.position);
            Assert.Equal(new Vector2(0f, 1.5f), player.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal(3f, oldPath.transform.position.y, 3);
            Assert.InRange(newPath.transform.position.y, 0.1f, 1f);
            Assert.Equal(Vector3.zero, winExitDialog.transform.localScale);
            Assert.Equal("19|0|0|0|0|0", PlayerPrefs.GetString("data_save_1"));
            Assert.Empty(Host.Exceptions);
        }

        // B3: entrances ignore the player for the first 1.9 s, while the pipe exit plays.
        [Fact]
        public void EntranceWaitsForThePipeExit()
        {
            GameObject entrance = null, player = null;
            Host.Build(() =>
            {
                NewGlobal();
                player = NewPlayer();
                entrance = Entrance("3");
            });
            GM.Instance.loadConfig();

            Host.Run(1.5f);
            Host.Trigger(entrance, player);
            Assert.Empty(Host.RequestedScenes);
            Assert.Equal("1", Pub.g_currentLevel);
        }

        // B3: in a run that failed the ownership check, an entrance above level 5 sends the player back to the hub.
        [Fact]
        public void HackRunSendsHigherEntrancesBackToTheHub()
        {
            GameObject entrance = null, player = null;
            Host.Build(() =>
            {
                NewGlobal();
                player = NewPlayer();
                entrance = Entrance("6");
            });
            GM.Instance.loadConfig();
            Pub.g_hack = true;

            Host.Run(2f);
            Host.Trigger(entrance, player);

            Assert.Equal(new[] { "Main" }, Host.RequestedScenes);
            Assert.Equal("1", Pub.g_currentLevel);
        }

        static SpriteRenderer StageNumber(string stage)
        {
            SpriteRenderer number = new GameObject("Number" + stage).AddComponent<SpriteRenderer>();
            number.gameObject.AddComponent<MainNumberFade>().stage = stage;
            return number;
        }

        // P11: after a clear, the number of the cleared level's next level from the level config blinks.
        [Fact]
        public void NextStageNumberBlinksAfterTheHighestClear()
        {
            Pub.g_curLanguage = "english";
            SeedRecord("3|0|0|0|0|0");
            SpriteRenderer third = null, fourth = null;
            Host.Build(() =>
            {
                NewGlobal();
                third = StageNumber("3");
                fourth = StageNumber("4");
            });
            GM.Instance.loadConfig();

            Host.Run(1f);
            Assert.Equal(1f, third.material.color.a);
            Assert.InRange(fourth.material.color.a, 0.4f, 0.6f);
        }

        // P12: on a level the player has seen before, the new-level guide is hidden and the usual objects shown.
        [Fact]
        public void GuideIsHiddenOnALevelThatIsNotNew()
        {
            IfIsNew guide = null;
            Host.Build(() =>
            {
                GameObject global = NewGlobal();
                guide = global.AddComponent<IfIsNew>();
                guide.bgmText = new GameObject("BgmText").AddComponent<Image>();
                guide.go = new GameObject("Go");
                guide.hide = new GameObject("Hide");
                guide.bg = new GameObject("Bg");
                guide.GoMan = new GameObject("GoMan");
                guide.show = new[] { new GameObject("Arrow") };
                guide.notShow = new[] { new GameObject("Sign") };
            });

            Host.Run(2f);

            foreach (GameObject hidden in new[] { guide.bgmText.gameObject, guide.go, guide.hide, guide.bg, guide.GoMan, guide.show[0] })
                Assert.False(hidden.activeSelf);
            Assert.True(guide.notShow[0].activeSelf);
        }
    }
}
