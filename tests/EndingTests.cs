/*
 * Two end-of-game checks drive the credits and the white fade through the host's simulated time,
 * key taps and scene requests. Each test builds its objects in Host.Build and then alternates
 * Host.Run with asserts, so every assertion reads the state at a known elapsed time.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EndingTests : LevelSceneTest
    {
        // P10: the credits fade in, with the English copies beside another language; only after them does a key
        // save the level reached and return to Select.
        [Fact]
        public void AfterTheCreditsAKeySavesTheLevelAndReturnsToSelect()
        {
            Pub.g_curLanguage = "schinese";
            Pub.g_currentLevel = "24";
            // Set false here so that the final assert shows the ending turns gravity back down.
            Pub.g_mainIsGravityDown = false;
            SeedRecord("23|5|0|0|0|0");
            LastTextScript credits = null;
            Host.Build(() =>
            {
                NewGlobal();
                GameObject canvas = GameObject.Find("Canvas");
                credits = canvas.AddComponent<LastTextScript>();
                Text[] texts = new Text[5];
                for (int i = 0; i < 5; i++)
                {
                    texts[i] = NewText(canvas, "Text" + i);
                    // Every text starts fully transparent, so an alpha of 1 later proves that it
                    // faded in.
                    texts[i].color = new Color(1f, 1f, 1f, 0f);
                }
                credits.textOver = texts[0].gameObject;
                credits.textOverEng = texts[1].gameObject;
                credits.textThank = texts[2].gameObject;
                credits.textThankEng = texts[3].gameObject;
                credits.textExit = texts[4].gameObject;
            });

            Host.Run(1.6f);
            Assert.Equal(1f, credits.textOver.GetComponent<Text>().color.a);
            Assert.Equal(1f, credits.textOverEng.GetComponent<Text>().color.a);

            // 8.4 s more makes 10 s in all; a Space tap at this point must request no scene and
            // leave the seeded first field at 23.
            Host.Run(8.4f);
            Host.Tap(KeyCode.Space);
            Assert.Empty(Host.RequestedScenes);
            Assert.Equal("23", RecordField(0));

            // At 16.6 s in all the tap counts: the first field goes from 23 to 24, the current
            // level.
            Host.Run(6.6f);
            Host.Tap(KeyCode.Space);
            Assert.Equal(new[] { "Select" }, Host.RequestedScenes);
            Assert.Equal("24", RecordField(0));
            Assert.True(Pub.g_newLevelAnim);
            Assert.True(Pub.g_mainIsGravityDown);
            Assert.Empty(Host.Exceptions);
        }

        // P10: the screen turns white once the credits' screen has risen above the middle.
        [Fact]
        public void ScreenTurnsWhiteOnceTheCreditsRise()
        {
            GameObject screen = null;
            Image white = null;
            Host.Build(() =>
            {
                screen = new GameObject("Screen");
                // The screen starts below the middle, so the first second must leave the white
                // transparent.
                screen.transform.position = new Vector3(0f, -5f, 0f);
                white = new GameObject("White").AddComponent<Image>();
                white.color = new Color(1f, 1f, 1f, 0f);
                white.gameObject.AddComponent<LastWhite>().screen = screen;
            });

            Host.Run(1f);
            Assert.Equal(0f, white.color.a);
            screen.transform.position = new Vector3(0f, 1f, 0f);
            Host.Run(0.5f);
            Assert.Equal(0f, white.color.a);
            // The white is opaque 1.8 s after the rise but still clear at 0.5 s, so the change
            // lands between the two.
            Host.Run(1.3f);
            Assert.Equal(1f, white.color.a);
        }
    }
}
