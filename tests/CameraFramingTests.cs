/*
 * Exercises the camera follow scripts through a test host that builds objects, advances time or
 * frames and fires triggers, then checks the camera's position, limits and enabled state. Each
 * test creates its objects inside Host.Build, then alternates moving the player or props with
 * running the host before it asserts. NewPlayer and NewCamera make the player and follow camera
 * used by every test that has one. The three pipe-section tests also share the fields filled by
 * BuildPipeSection. Several tests end by asserting that Host.Exceptions is empty, so an exception
 * thrown inside a component fails the test even when the positions match.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraFramingTests : GameTest
    {
        /// <summary>
        /// Builds a player tagged Player with a child named Sprite carrying an Animator, plus a
        /// polygon collider and the Player component, at the given position; the child is looked up
        /// by name right after it is parented, so its name has to stay Sprite.
        /// </summary>
        static GameObject NewPlayer(Vector3 at)
        {
            GameObject player = new GameObject("Player") { tag = "Player" };
            new GameObject("Sprite").transform.parent = player.transform;
            player.transform.Find("Sprite").gameObject.AddComponent<Animator>();
            player.transform.position = at;
            player.AddComponent<PolygonCollider2D>();
            player.AddComponent<Player>();
            return player;
        }

        /// <summary>
        /// Builds a camera tagged MainCamera with a CameraScript whose move speed is zeroed, so the
        /// hub test can see the speed later change to 7.
        /// </summary>
        static CameraScript NewCamera(Vector3 at)
        {
            GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = at;
            CameraScript follow = camera.AddComponent<CameraScript>();
            follow.m_MoveSpeed = 0f;
            return follow;
        }

        // E1: the hub camera frames the area the player spawns in once the save is read, speeds up after 1.5 s,
        // and keeps to the upper middle area's right edge as the player walks on.
        [Fact]
        public void HubCameraFramesTheSpawnAreaThenFollowsWithinIt()
        {
            // The save key is set before Host.Build, so it is already in place when the scene's
            // components first run.
            PlayerPrefs.SetString("data_save_1", "16|0|0|0|0|0");
            // Declared outside the lambda so the build callback can fill them and the asserts can
            // read them afterwards.
            GameObject player = null;
            CameraScript follow = null;
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                player = NewPlayer(new Vector3(5f, 12f, 0f));
                follow = NewCamera(new Vector3(5f, 4f, -10f));
                // Vertical limiting is switched on here; the later y assertion at 16 depends on
                // that floor taking effect.
                follow.m_LimitY = true;
                follow.gameObject.AddComponent<CameraFollow_Main>();
            });

            // The floor is checked after only 0.1 s, and the move speed after 1.5 s more, when it
            // has been raised from the zero NewCamera gave it.
            Host.Run(0.1f);
            Assert.Equal(16f, follow.m_LimitYMinHeight);
            Host.Run(1.5f);
            Assert.Equal(7f, follow.m_MoveSpeed);

            // With the player at x 50 and y 13, the camera stops at the right edge 42 and stays on
            // the floor 16 rather than dropping to the player's 13.
            player.transform.position = new Vector3(50f, 13f, 0f);
            Host.Run(3f);
            Assert.Equal(42f, follow.transform.position.x, 2);
            Assert.Equal(16f, follow.transform.position.y, 2);
            // Above height 22 the right limit widens and the camera follows on.
            player.transform.position = new Vector3(50f, 23f, 0f);
            // Once the player is above 22, the camera reaches the player's x 50 instead of being
            // held at 42.
            Host.Run(3f);
            Assert.Equal(50f, follow.transform.position.x, 2);
            Assert.Empty(Host.Exceptions);
        }

        // E1: at the end of level 1_2 the first trigger drops the band follower, leaving the camera to follow with
        // the 3.49 floor; the second removes the follow camera itself, which then stays where it is.
        [Fact]
        public void EndTriggersOfLevel1_2HandBackThenStopTheCamera()
        {
            GameObject player = null, relax = null, stop = null;
            CameraScript follow = null;
            Host.Build(() =>
            {
                player = NewPlayer(new Vector3(20f, 1f, 0f));
                follow = NewCamera(new Vector3(0f, 0f, -10f));
                follow.gameObject.AddComponent<CameraFollow1_2>().player = player;
                relax = new GameObject("Relax");
                relax.AddComponent<BoxCollider2D>();
                relax.AddComponent<CameralFollowDisable>().cameraObj = follow.gameObject;
                stop = new GameObject("Stop");
                stop.AddComponent<BoxCollider2D>();
                stop.AddComponent<CameraDisable>().cameraObj = follow.gameObject;
            });
            Host.RunFrames(2);

            Host.Trigger(player, relax);
            Host.Frame();
            Assert.Null(follow.GetComponent<CameraFollow1_2>());
            // With the player at y 1, below the 3.49 floor, the camera takes the player's x 130
            // but stays at y 3.49.
            player.transform.position = new Vector3(130f, 1f, 0f);
            Host.RunFrames(2);
            Assert.Equal(new Vector3(130f, 3.49f, -10f), follow.transform.position);

            Host.Trigger(player, stop);
            Host.Frame();
            Assert.Null(follow.GetComponent<CameraScript>());
            // The player moves well away to (30, 6); five frames later the camera is still at its
            // last followed spot, so nothing moves it once CameraScript is gone.
            player.transform.position = new Vector3(30f, 6f, 0f);
            Host.RunFrames(5);
            Assert.Equal(new Vector3(130f, 3.49f, -10f), follow.transform.position);
            Assert.Empty(Host.Exceptions);
        }

        // E1: level 1_6 arms its kill zone half a second in; the floor rises to 14.5 only once both boxes are up,
        // and high on the right the camera neither falls back nor moves on.
        [Fact]
        public void Level1_6FloorFollowsTheBoxesAndTheHeightBands()
        {
            GameObject player = null, box1 = null, box2 = null, killZone = null;
            CameraScript follow = null;
            Host.Build(() =>
            {
                player = NewPlayer(new Vector3(20f, 3f, 0f));
                box1 = new GameObject("Box1");
                box2 = new GameObject("Box2");
                // Both boxes start at y 11; the floor holds at 14.5 while both are there, and
                // moving box2 down to 5 drops it to 3.491.
                box1.transform.position = box2.transform.position = new Vector3(0f, 11f, 0f);
                killZone = new GameObject("KillZone");
                // The kill zone starts inactive so the test can see it switched on between 0.4 s
                // and 0.6 s.
                killZone.SetActive(false);
                follow = NewCamera(new Vector3(0f, 0f, -10f));
                CameraFollow1_6 band = follow.gameObject.AddComponent<CameraFollow1_6>();
                band.player = player;
                band.exclaminationBox1 = box1;
                band.exclaminationBox2 = box2;
                band.killZone = killZone;
            });
            Host.Run(0.4f);
            Assert.False(killZone.activeSelf);
            Assert.Equal(14.5f, follow.m_LimitYMinHeight);
            Host.Run(0.2f);
            Assert.True(killZone.activeSelf);

            box2.transform.position = new Vector3(0f, 5f, 0f);
            Host.RunFrames(2);
            Assert.Equal(3.491f, follow.m_LimitYMinHeight);

            // With the player at (40, 15), the camera takes x 40, but its y is held at 14.5 rather
            // than the player's 15.
            player.transform.position = new Vector3(40f, 15f, 0f);
            Host.RunFrames(2);
            Assert.Equal(new Vector3(40f, 14.5f, -10f), follow.transform.position);
            // Moving the player on to x 45 leaves the camera at x 40, and m_FallBack stays false.
            player.transform.position = new Vector3(45f, 15f, 0f);
            Host.RunFrames(2);
            Assert.Equal(40f, follow.transform.position.x);
            Assert.False(follow.m_FallBack);
        }

        // E1: the lerp camera eases toward its target's x only, and stands still once the player is dead.
        [Fact]
        public void LerpCameraFollowsTheTargetsXWhileThePlayerLives()
        {
            GameObject player = null, target = null, camera = null;
            Host.Build(() =>
            {
                player = NewPlayer(Vector3.zero);
                target = new GameObject("Target");
                target.transform.position = new Vector3(10f, 5f, 0f);
                camera = new GameObject("Main Camera");
                camera.transform.position = new Vector3(0f, 1f, -10f);
                LerpFollow lerp = camera.AddComponent<LerpFollow>();
                lerp.target = target;
                lerp.speed = 2f;
            });
            // The asserted x of 5 matches 0 + (10 − 0) × 2 × 0.25, half the gap at speed 2 in a
            // 0.25 s frame, while y stays 1 and z stays −10 although the target is at y 5.
            Host.Frame(0.25f);
            Assert.Equal(new Vector3(5f, 1f, -10f), camera.transform.position);

            // Had the camera still been following, a second equal step would take x from 5 to 7.5;
            // the assert keeps it at 5.
            player.GetComponent<Player>().IsDead = true;
            Host.Frame(0.25f);
            Assert.Equal(new Vector3(5f, 1f, -10f), camera.transform.position);
        }

        // E2: past its x each scripted pan stops the follow camera and slides it right once: 1_10 to x 158,
        // 1_11 by 11.31 (bringing back bgm1), 1_13 by 9.29; walking back does not bring the follow back.
        [Fact]
        public void ScriptedPansSlideTheCameraRightOnce()
        {
            GameObject player = null;
            CameraScript pan10 = null, pan11 = null, pan13 = null;
            AudioSource bgm = null;
            Host.Build(() =>
            {
                player = NewPlayer(new Vector3(30f, 3f, 0f));
                // pan10 starts at x 140 and has to end at 158; for pan13 and pan11, the expected x
                // values are counted from m_MaxWidth (38 and 50), not from pan13's start at 30.
                pan10 = NewCamera(new Vector3(140f, 3f, -10f));
                pan10.gameObject.AddComponent<CameraFollow1_10>().player = player;
                pan13 = NewCamera(new Vector3(30f, 3f, -10f));
                pan13.name = "Camera13";
                pan13.m_MaxWidth = 38f;
                pan13.gameObject.AddComponent<CameraFollow1_13>();
                // The music source is given no clip here; after two frames it holds bgm1 and
                // plays.
                bgm = new GameObject("Bgm").AddComponent<AudioSource>();
                bgm.loop = true;
                pan11 = NewCamera(new Vector3(50f, 3f, -10f));
                pan11.name = "Camera11";
                pan11.m_MaxWidth = 50f;
                pan11.gameObject.AddComponent<CameraFollow1_11>();
            });
            Host.RunFrames(2);
            Assert.Equal("bgm1", bgm.clip.name);
            Assert.True(bgm.isPlaying);

            // At x 152 the player is past every pan's point, so a single frame turns off all three
            // CameraScripts.
            player.transform.position = new Vector3(152f, 3f, 0f);
            Host.Frame();
            Assert.False(pan10.enabled);
            Assert.False(pan11.enabled || pan13.enabled);
            // After 1 s the 1_11 and 1_13 slides have reached 61.31 and 47.29; the 1_10 pan needs
            // 0.3 s more to reach 158, which is checked on localPosition.
            Host.Run(1f);
            Assert.Equal(50f + 11.31f, pan11.transform.position.x, 3);
            Assert.Equal(38f + 9.29f, pan13.transform.position.x, 3);
            Host.Run(0.3f);
            Assert.Equal(158f, pan10.transform.localPosition.x, 3);

            // Walking back to x 20 and running three frames leaves all three disabled and pan10
            // still at 158.
            player.transform.position = new Vector3(20f, 3f, 0f);
            Host.RunFrames(3);
            Assert.False(pan10.enabled || pan11.enabled || pan13.enabled);
            Assert.Equal(158f, pan10.transform.position.x, 3);
        }

        /// <summary>
        /// Shared by BuildPipeSection and the three pipe tests; xUnit makes a new instance of the
        /// class for each test, so these start unset every time.
        /// </summary>
        GameObject player, pipe, pipe2, question2, saveLoc2, enemy1, enemy2, last;
        CameraScript follow;
        AudioSource bgm, otherBgm;

        /// <summary>
        /// Builds the level 1_24 pipe section and runs one frame; any Pub save state has to be set
        /// before calling it, as the restart test does.
        /// </summary>
        void BuildPipeSection()
        {
            Host.Build(() =>
            {
                player = NewPlayer(new Vector3(230f, 2f, 0f));
                player.AddComponent<PlayerAutoAttack>().allowAttack = false;
                player.AddComponent<DragObj>();
                bgm = new GameObject("Bgm").AddComponent<AudioSource>();
                bgm.clip = (AudioClip)Resources.Load("Audio/Bgm/bgm1");
                bgm.loop = true;
                otherBgm = new GameObject("OtherBgm").AddComponent<AudioSource>();
                otherBgm.clip = (AudioClip)Resources.Load("Audio/Bgm/bgm2");
                otherBgm.loop = true;
                pipe = new GameObject("Pipe");
                pipe.AddComponent<BoxCollider2D>();
                pipe2 = new GameObject("Pipe2");
                question2 = new GameObject("Question2");
                saveLoc2 = new GameObject("SaveLoc2");
                saveLoc2.transform.position = new Vector3(254f, 2f, 0f);
                enemy1 = new GameObject("Enemy1");
                enemy1.transform.position = new Vector3(240f, 2f, 0f);
                enemy2 = new GameObject("Enemy2");
                enemy2.transform.position = new Vector3(300f, 2f, 0f);
                last = new GameObject("Last");
                // Last starts inactive, so the end trigger's showing it can be seen.
                last.SetActive(false);
                // The camera starts at x 220; one frame after the build, the tests find it at the
                // player's 230.
                follow = NewCamera(new Vector3(220f, 5f, -10f));
                CameraFollow1_24 section = follow.gameObject.AddComponent<CameraFollow1_24>();
                section.pipe = pipe;
                section.pipe2 = pipe2;
                section.Question2 = question2;
                section.saveLoc2 = saveLoc2;
                section.enemy1 = enemy1;
                section.enemy2 = enemy2;
                section.otherBgm = otherBgm;
            });
            Host.Frame();
        }

        // E3: an advancing enemy switches the music until it is left behind; moving a pipe removes the other and
        // scrolls the camera to x 253, then hands it back within 253..258; the end trigger pans 21.5 right, takes
        // the gun and the dragging away, shows the last part and plays bgm3.
        [Fact]
        public void PipeSectionScrollsToTheEndAndTheEndTriggerPansOn()
        {
            BuildPipeSection();
            Assert.True(bgm.isPlaying);
            Assert.Equal(230f, follow.transform.position.x);

            // Moving enemy1 from 240 to 239 counts as advancing and swaps bgm for otherBgm; moving
            // it to 220, behind the player at 230, swaps them back.
            enemy1.transform.position = new Vector3(239f, 2f, 0f);
            Host.Frame();
            Assert.False(bgm.isPlaying);
            Assert.True(otherBgm.isPlaying);
            enemy1.transform.position = new Vector3(220f, 2f, 0f);
            Host.Frame();
            Assert.True(bgm.isPlaying);
            Assert.False(otherBgm.isPlaying);

            // Raising pipe by 1 in local y is what counts as moving it; the other pipe and
            // Question2 are then destroyed.
            pipe.transform.localPosition = new Vector3(0f, 1f, 0f);
            Host.Frame();
            // Unity's overloaded == makes a destroyed object compare equal to null, which is how
            // the removal is detected.
            Assert.True(pipe2 == null && question2 == null);
            Assert.False(follow.enabled);
            // 16.5 s is enough for the scroll to reach x 253 and re-enable the follow camera; two
            // more frames show the min width set to 253 and the camera held there.
            Host.Run(16.5f);
            Assert.Equal(253f, follow.transform.position.x, 3);
            Assert.True(follow.enabled);
            Host.RunFrames(2);
            Assert.Equal(253f, follow.m_MinWidth);
            Assert.Equal(253f, follow.transform.position.x);

            // The end trigger is added after the scroll, so the pan starts from x 253; 1.4 s later
            // the camera is at 253 + 21.5 = 274.5.
            GameObject end = new GameObject("TriggerEnd");
            end.AddComponent<BoxCollider2D>();
            end.AddComponent<TriggerEndCamera>().cameraObj = follow.gameObject;
            end.GetComponent<TriggerEndCamera>().last = last;
            Host.Trigger(player, end);
            Assert.False(player.GetComponent<PlayerAutoAttack>().enabled || player.GetComponent<DragObj>().enabled);
            Assert.True(last.activeSelf);
            Assert.Equal("bgm3", otherBgm.clip.name);
            Assert.True(otherBgm.isPlaying);
            Host.Run(1.4f);
            Assert.Equal(253f + 21.5f, follow.transform.position.x, 3);
            Assert.Empty(Host.Exceptions);
        }

        // E3: a player who dies during the scroll stops it, and the follow camera stays off.
        [Fact]
        public void PipeScrollStopsWhenThePlayerDies()
        {
            BuildPipeSection();
            // Moving pipe2 instead removes pipe and keeps Question2, so each pipe leads to a
            // different result.
            pipe2.transform.localPosition = new Vector3(0f, 1f, 0f);
            Host.Frame();
            Assert.True(pipe == null);
            Assert.NotNull(question2);
            // After 3 s the scroll is under way, somewhere between x 230 and 240; that x is kept
            // for comparison once the player dies.
            Host.Run(3f);
            float x = follow.transform.position.x;
            Assert.True(x > 230f && x < 240f);

            player.GetComponent<Player>().IsDead = true;
            Host.Frame();
            // Twenty more seconds, longer than the 16.5 s the full scroll takes in the other test,
            // leave x equal to the saved value when rounded to one decimal.
            Host.Run(20f);
            Assert.Equal(x, follow.transform.position.x, 1);
            Assert.False(follow.enabled);
        }

        // E3: a restart at the second save point starts the camera in the end area, in 3D.
        [Fact]
        public void RestartAtTheSecondSavePointStartsInTheEndArea()
        {
            // Pub's save state is set before building, so the section starts as a restart;
            // saveLoc2 sits at the same point, (254, 2, 0).
            Pub.g_save = true;
            Pub.g_locSave = new Vector3(254f, 2f, 0f);
            BuildPipeSection();
            // The camera starts limited to 253..258, in 3D, at x 253 instead of following from x
            // 220.
            Assert.Equal(253f, follow.m_MinWidth);
            Assert.Equal(258f, follow.m_MaxWidth);
            Assert.True(Pub.g_3d);
            Assert.Equal(253f, follow.transform.position.x);
        }
    }
}
