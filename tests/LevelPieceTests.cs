/*
 * Each test builds a small level piece around a player made by LevelScene.Build inside Host.Build,
 * then advances frames or simulated seconds with Host and checks components, velocities, spawned
 * objects and requested scenes. Every test looks at the same objects before and after one change
 * (the player's position, a scale, a button click or leaving the house), so each assert pair shows
 * a state flipping rather than just existing.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelPieceTests : GameTest
    {
        // L15: a one-way platform is solid only while the player is above it; a scaled collider only at full width.
        [Fact]
        public void ConditionalCollidersFollowThePlayerAndTheScale()
        {
            GameObject player = null, platform = null, grower = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(0f, 1f, 0f)).gameObject;
                platform = new GameObject("Platform");
                platform.AddComponent<BoxCollider2D>();
                // With the threshold at 2, the player at y 1 leaves the platform collider off on
                // the first frame; moving it to y 3 turns it on.
                platform.AddComponent<PlantformOnWay>().y = 2f;
                grower = new GameObject("Grower");
                grower.AddComponent<BoxCollider2D>();
                grower.AddComponent<ScaleCollider>();
                // Half width on x is not full scale, so the collider stays off until the scale is
                // set back to one.
                grower.transform.localScale = new Vector3(0.5f, 1f, 1f);
            });
            Host.Frame();
            Assert.False(platform.GetComponent<BoxCollider2D>().enabled);
            Assert.False(grower.GetComponent<BoxCollider2D>().enabled);

            player.transform.position = new Vector3(0f, 3f, 0f);
            grower.transform.localScale = Vector3.one;
            Host.Frame();
            Assert.True(platform.GetComponent<BoxCollider2D>().enabled);
            Assert.True(grower.GetComponent<BoxCollider2D>().enabled);
        }

        // L17: the restart button reloads the level that is open.
        [Fact]
        public void RestartButtonReloadsTheLevel()
        {
            // The registered "1_3" scene puts its player at the origin, while the scene built
            // below puts it at x 5, so the player's position after the click shows which scene is
            // loaded.
            Host.Scene("1_3", () =>
            {
                LevelScene.Build(Vector3.zero);
                new GameObject("ButtonRestart").AddComponent<LevelReset>();
            });
            // Naming the active scene "1_3" is what the click is expected to request back, as the
            // RequestedScenes assert checks.
            Host.ActiveScene = "1_3";
            Host.Build(() =>
            {
                LevelScene.Build(new Vector3(5f, 0f, 0f));
                new GameObject("ButtonRestart").AddComponent<LevelReset>();
            });
            Host.Frame();

            // Before the reload only the built scene exists, so index 0 is its only restart
            // button.
            Host.PointerClick(Host.Objects("ButtonRestart")[0]);
            Host.Frame();
            Assert.Equal(new[] { "1_3" }, Host.RequestedScenes);
            // A single Player at the origin means the old scene's objects were replaced, not added
            // to.
            Assert.Single(Host.Objects("Player"));
            Assert.Equal(Vector3.zero, Host.Objects("Player")[0].transform.position);
        }

        // L17: in the house stage, leaving the house fails the stage once: the error sound, the clock stops and the
        // defeat dialog opens 2 s later.
        [Fact]
        public void LeavingTheHouseFailsTheStage()
        {
            GameObject player = null;
            Timer clock = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero).gameObject;
                new GameObject("Bgm").AddComponent<AudioSource>();
                // The director goes on the "Camera" that LevelScene.Build made, not on a new
                // object.
                CameraScript1_16 director = Host.Objects("Camera")[0].AddComponent<CameraScript1_16>();
                // The Text is added first so the Timer shares its object with a Text.
                clock = new GameObject("Timer").AddComponent<Text>().gameObject.AddComponent<Timer>();
                director.time = clock;
                director.textFailed = new GameObject("TextFailed").AddComponent<Image>().gameObject;
                GameObject house = new GameObject("House");
                // A 10 by 10 box at the origin spans x from -5 to 5, so the player at x 6 is
                // outside it.
                house.AddComponent<BoxCollider2D>().size = new Vector2(10f, 10f);
                PlayerPositionScript inside = player.AddComponent<PlayerPositionScript>();
                inside.insideCollider = house;
                inside.director = director;
            });
            Host.Run(1f);
            // After 1 s of the clock running it reads 9, checked to one decimal place.
            Assert.Equal(9f, clock.timeTotle, 1);
            Assert.Empty(Host.Objects("Audio: error"));

            player.transform.position = new Vector3(6f, 0f, 0f);
            Host.Frame();
            Assert.NotEmpty(Host.Objects("Audio: error"));
            Host.Run(1f);
            // Still 9 a second after leaving shows the clock stopped when the stage failed.
            Assert.Equal(9f, clock.timeTotle, 1);
            Assert.Empty(Host.Objects("DefeatDialog(Clone)"));
            Host.Run(1f);
            // The dialog appears 2 s after leaving, and one copy after 3 more seconds shows it
            // opens only once.
            Assert.Single(Host.Objects("DefeatDialog(Clone)"));
            Host.Run(3f);
            Assert.Single(Host.Objects("DefeatDialog(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        // L17: once the player reaches the spot in level 1_2, the double moves left and jumps with the player.
        [Fact]
        public void DoubleJumpsWithThePlayerPastItsSpot()
        {
            GameObject player = null;
            Rigidbody2D body = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(20f, 0f, 0f)).gameObject;
                body = new GameObject("Same").AddComponent<Rigidbody2D>();
                body.gameObject.AddComponent<JumpSameScript1_2>().player = player;
            });
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 5f);
            Host.RunFrames(2);
            // Before the spot the double stays at rest although the player was given velocity (3,
            // 5).
            Assert.Equal(Vector2.zero, body.velocity);

            player.transform.position = new Vector3(26f, 0f, 0f);
            Host.RunFrames(2);
            // At x 26 the double moves left at 1 and up at 5, as the player's jump.
            Assert.Equal(new Vector2(-1f, 5f), body.velocity);
        }
    }
}
