using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelFlowTests : LevelSceneTest
    {
        GameObject player, camera, sign;
        StartScript level;

        /// <summary>A level's "Global" with its StartScript, the start and checkpoint places, the player and camera.</summary>
        void BuildLevel(bool startLevel = true)
        {
            Host.Build(() =>
            {
                GameObject global = NewGlobal();
                player = NewPlayer();
                camera = new GameObject("Camera");
                camera.AddComponent<CameraScript>().enabled = false;
                sign = new GameObject("Sign");
                sign.AddComponent<TriggerScript>().arrayObjects = new GameObject[0];
                level = global.AddComponent<StartScript>();
                level.enabled = startLevel;
                level.player = player;
                level.camera = camera;
                level.locStart = new GameObject("LocStart");
                level.locStart.transform.position = new Vector3(-3f, 1f, 0f);
                level.locSave = new GameObject("LocSave");
                level.saveDisableTriggers = new[] { sign };
            });
        }

        // B4: a fresh start puts the player and camera at the start point; the hub's music goes and, when the level
        // has its own, the old music too.
        [Fact]
        public void FreshStartBeginsAtTheStartPoint()
        {
            GameObject bgmNew = null, bgm = null, bgmMain = null;
            Host.Build(() =>
            {
                bgmNew = new GameObject("BgmNew");
                bgm = new GameObject("Bgm");
                bgmMain = new GameObject("BgmMain");
            });
            BuildLevel();

            Host.Frame();

            Assert.Equal(new Vector3(-3f, 1f, 0f), player.transform.position);
            Assert.Equal(new Vector3(-3f, 1f, 0f), camera.transform.position);
            Assert.NotNull(sign.GetComponent<TriggerScript>());
            Assert.True(bgmNew);
            Assert.False(bgm);
            Assert.False(bgmMain);
            Assert.Empty(Host.Exceptions);
        }

        // B4: resuming from a dynamic checkpoint starts at the stored place with the checkpoint's triggers gone and
        // the camera's wider limit; gravity, left upside down, is set down again.
        [Fact]
        public void CheckpointResumeStartsAtTheStoredPlaceWithGravityDown()
        {
            Pub.g_save = true;
            Pub.g_locSave = new Vector3(5f, 2f, 0f);
            Pub.g_gravityDown = false;
            BuildLevel();
            level.isDymaticLoc = true;
            level.saveCameraMinWidth = 12f;

            Host.Frame();

            Assert.Equal(new Vector3(5f, 2f, 0f), player.transform.position);
            Assert.Equal(new Vector3(5f, 2f, 0f), camera.transform.position);
            Assert.Null(sign.GetComponent<TriggerScript>());
            Assert.Equal(12f, camera.GetComponent<CameraScript>().m_MinWidth);
            Assert.True(Pub.g_gravityDown);
            Assert.Equal(new Vector2(0f, -9.81f), Physics2D.gravity);
            Assert.Empty(Host.Exceptions);
        }

        // L2: touching an enemy kills the player, and the defeat dialog opens under "Canvas/UI" 1.4 s later.
        [Fact]
        public void EnemyKillsThePlayerAndTheDefeatDialogFollows()
        {
            PlainPrefab("Prefabs/UI/DefeatDialog");
            BuildLevel(false);
            GameObject enemy = new GameObject("Saw") { tag = "Enemy" };
            enemy.AddComponent<BoxCollider2D>();
            Host.Frame();

            Host.Trigger(player, enemy);
            Assert.True(player.GetComponent<Player>().IsDead);
            Host.Run(1.3f);
            Assert.Null(DialogUnderUI("DefeatDialog"));
            Host.Run(0.2f);
            Assert.NotNull(DialogUnderUI("DefeatDialog"));
            Assert.Empty(Host.Exceptions);
        }

        // L2: a checkpoint stores its place for the next start; the finish freezes the player in the air and the win
        // dialog opens 0.5 s later.
        [Fact]
        public void CheckpointIsStoredAndTheFinishOpensTheWinDialog()
        {
            PlainPrefab("Prefabs/UI/WinDialog");
            BuildLevel(false);
            level.isDymaticLoc = true;
            GameObject checkpoint = new GameObject("Flag") { tag = "LocSave" };
            checkpoint.transform.position = new Vector3(7f, 1f, 0f);
            checkpoint.AddComponent<BoxCollider2D>();
            GameObject finish = new GameObject("Finish") { tag = "LocFinish" };
            finish.AddComponent<BoxCollider2D>();
            Host.Frame();

            Host.Trigger(player, checkpoint);
            Assert.True(Pub.g_save);
            Assert.Equal(new Vector3(7f, 1f, 0f), Pub.g_locSave);

            player.GetComponent<Rigidbody2D>().velocity = new Vector2(4f, 3f);
            Host.Trigger(player, finish);
            Host.Frame();
            Assert.True(Pub.g_finish);
            Assert.True(player.GetComponent<Player>().GetIsStop());
            Assert.Null(player.GetComponent<Rigidbody2D>());
            Host.Run(0.4f);
            Assert.Null(DialogUnderUI("WinDialog"));
            Host.Run(0.15f);
            Assert.NotNull(DialogUnderUI("WinDialog"));
            Assert.Empty(Host.Exceptions);
        }

        // L16: falling on the left of the level fades to black, puts the player back at "LocationRestart" at rest
        // and fades back, ready for the next fall; a fall further right is not caught.
        [Fact]
        public void FallRestartFadesAndPutsThePlayerBack()
        {
            GameObject fall = null;
            Image black = null;
            Host.Build(() =>
            {
                NewGlobal();
                player = NewPlayer();
                black = new GameObject("ImageBlackRestart").AddComponent<Image>();
                black.color = new Color(0f, 0f, 0f, 0f);
                new GameObject("LocationRestart").transform.position = new Vector3(2f, 3f, 0f);
                fall = new GameObject("Fall");
                fall.AddComponent<BoxCollider2D>();
                fall.AddComponent<RestartCollider>();
            });
            Host.Frame();

            player.transform.position = new Vector3(25f, -20f, 0f);
            Host.Trigger(fall, player);
            Host.Run(0.3f);
            Assert.Equal(0f, black.color.a);

            player.transform.position = new Vector3(10f, -20f, 0f);
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -8f);
            Host.Trigger(fall, player);
            Host.Run(0.25f);
            Assert.InRange(black.color.a, 0.1f, 0.9f);
            Host.Run(0.3f);
            Assert.Equal(new Vector3(2f, 3f, 0f), player.transform.position);
            Assert.Equal(Vector2.zero, player.GetComponent<Rigidbody2D>().velocity);
            Host.Run(0.6f);
            Assert.Equal(0f, black.color.a);

            player.transform.position = new Vector3(10f, -20f, 0f);
            Host.Trigger(fall, player);
            Host.Run(0.55f);
            Assert.Equal(new Vector3(2f, 3f, 0f), player.transform.position);
            Assert.Empty(Host.Exceptions);
        }
    }
}
