/*
 * Plays level 1_16's house stage: an intro at the house stops the player, then a timed stretch in
 * which leaving the house fails and outlasting the timer wins. BuildHouse fills the fields both
 * tests share and runs the first frame. PlayIntro, which needs BuildHouse first, moves the player
 * into the house and waits out the intro. Each test then reads the timer, the music and the
 * dialogs over simulated time.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HouseStageTests : GameTest
    {
        Player player;
        CameraScript1_16 director;
        MoveHouseScript mover;
        EnemySameJump enemy;
        MoveObject platform;
        AudioSource bgm;

        // Level 1_16 as its scene holds it: the director on "Camera", the house the player must stay in, its timer,
        // the jumping enemy, a moving platform, and the house mover on "Global".
        void BuildHouse()
        {
            EnemyStage.Dialogs();
            Host.Build(() =>
            {
                EnemyStage.Build();
                // Centred at x 30 and 60 wide, the ground runs from x 0 to 60, under every
                // position the tests use.
                EnemyStage.Ground(30f, 60f);
                player = EnemyStage.Player(new Vector3(20f, 0f, 0f));
                GameObject inside = new GameObject("Inside");
                inside.AddComponent<BoxCollider2D>();
                // A unit box collider scaled by 10 around (35, 2) covers x 30 to 40, so x 33 is
                // inside and x 45 outside.
                inside.transform.position = new Vector3(35f, 2f, 0f);
                inside.transform.localScale = new Vector3(10f, 10f, 1f);
                PlayerPositionScript position = player.gameObject.AddComponent<PlayerPositionScript>();
                // Off until the intro ends; the first test checks that the intro turns it on.
                position.enabled = false;
                position.insideCollider = inside;

                GameObject camera = new GameObject("Camera");
                camera.AddComponent<CameraScript>();
                director = camera.AddComponent<CameraScript1_16>();
                position.director = director;
                director.textStart = EnemyStage.UiImage("TextStart");
                director.textFailed = EnemyStage.UiImage("TextFailed");
                director.textSucess = EnemyStage.UiImage("TextSuccess");
                director.trigger = new GameObject("Trigger");
                director.time = new GameObject("Time").AddComponent<Timer>();
                director.time.gameObject.AddComponent<Text>();
                director.time.timeTotle = 3f;
                director.time.gameObject.SetActive(false);

                enemy = new GameObject("Enemy").AddComponent<EnemySameJump>();
                enemy.gameObject.AddComponent<Rigidbody2D>();
                new GameObject("Look").AddComponent<SpriteRenderer>().transform.parent = enemy.transform;
                // The rect spans x 30 to 40 and y -1 to 9.
                enemy.jumpRect = new Rect(30f, -1f, 10f, 10f);
                enemy.enabled = false;
                platform = new GameObject("Platform").AddComponent<MoveObject>();
                // 20 units in 20 s is 1 unit per second, so a stopped platform is easy to tell
                // apart.
                platform.arrayMove = new[] { new MoveAction { time = 20f, x = 20f } };
                director.enemy = new[] { enemy.gameObject };
                director.needStop = new[] { platform.gameObject, enemy.gameObject };

                mover = GameObject.Find("Global").AddComponent<MoveHouseScript>();
                mover.house = new GameObject("House");
                mover.actor = new GameObject("Actor");
                mover.hand = new GameObject("Hand");
                mover.hand.AddComponent<SpriteRenderer>();
                mover.hand.SetActive(false);
                mover.director = director;
            });
            // Read after Build, since EnemyStage.Build creates Bgm inside it.
            bgm = GameObject.Find("Bgm").GetComponent<AudioSource>();
            Host.Frame();
        }

        void PlayIntro()
        {
            player.transform.position = new Vector3(33f, 0f, 0f);
            Host.Frame();
            // 5.1 s covers the 5 s intro with a margin.
            Host.Run(5.1f);
        }

        // E8: at x 33 the intro stops the player and queues the house music; 5 s later the player moves again, the
        // music, the timer and the enemy that jumps with the player start; surviving the timer wins.
        [Fact]
        public void IntroStartsTheTimerAndSurvivingItWins()
        {
            BuildHouse();
            Assert.Equal("bgm1", bgm.clip.name);
            player.transform.position = new Vector3(33f, 0f, 0f);
            Host.Frame();
            Assert.True(player.GetIsStop());
            Assert.Equal("house", bgm.clip.name);
            Assert.False(bgm.isPlaying);
            Assert.Equal(30f, director.GetComponent<CameraScript>().m_MinWidth);

            Host.Run(5.1f);
            Assert.True(director.textStart == null);
            Assert.False(player.GetIsStop());
            Assert.True(bgm.isPlaying);
            Assert.True(player.GetComponent<PlayerPositionScript>().enabled);
            Assert.True(director.time.gameObject.activeSelf);
            Assert.True(enemy.enabled);

            Host.Press(KeyCode.Space);
            Host.Frame();
            Host.Release(KeyCode.Space);
            // The enemy answers the player's jump with an upward velocity of its own.
            Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.y > 0f);

            Host.Run(3.05f);
            // 3.05 s covers the 3 s timer, which ends at exactly 0, not below.
            Assert.Equal(0f, director.time.GetTime());
            Assert.NotNull(GameObject.Find("Audio: congratulations"));
            Host.Run(1.6f);
            Assert.Null(EnemyStage.Dialog("WinDialog"));
            Host.Run(0.45f);
            // The win dialog appears between 1.6 s and 2.05 s after the timer ends.
            Assert.NotNull(EnemyStage.Dialog("WinDialog"));
            Assert.Empty(Host.Exceptions);
        }

        // E8: leaving the house fails the stage: the platforms and enemies stop, the timer stops, and the defeat
        // dialog opens 2 s later.
        [Fact]
        public void LeavingTheHouseFails()
        {
            BuildHouse();
            PlayIntro();
            float left = director.time.GetTime();
            player.transform.position = new Vector3(45f, 0f, 0f);
            Host.Frame();
            // Taken one frame after leaving; 1.9 s later a platform still moving at 1 unit per
            // second would be far from here.
            Vector3 stopped = platform.transform.position;
            Host.Frame();
            Assert.True(enemy == null);
            Host.Run(1.9f);
            Assert.Equal(stopped, platform.transform.position);
            // The remaining time must hold to one decimal place.
            Assert.Equal(left, director.time.GetTime(), 1);
            Assert.Null(EnemyStage.Dialog("DefeatDialog"));
            Host.Run(0.2f);
            // Absent at 1.9 s and present at 2.1 s after the failure.
            Assert.NotNull(EnemyStage.Dialog("DefeatDialog"));
            Assert.Empty(Host.Exceptions);
        }
    }
}
