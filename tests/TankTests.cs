using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TankTests : GameTest
    {
        TankGlobal global;
        TankPlayer player;
        Timer timer;
        GameObject blocks, ui, bubbles;

        /// <summary>
        /// Each body gets a sprite and a box collider, which is enough for the tank scripts to
        /// render and for the host to collide or trigger it.
        /// </summary>
        static GameObject Body(string name, float x = 0f, float y = 0f)
        {
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(x, y, 0f);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<BoxCollider2D>();
            return go;
        }

        // The battle as its scene holds it: the title card and curtains, Global (GM, TankGlobal, GlobalProfeb), the
        // icon column, spawn points, the player's tank, the timer, the camera and the music; the tanks, bullets and
        // icons are prefabs.
        void Battle(int enemies, int target, bool isLast = false)
        {
            GameObject bullet = Host.Prefab("Prefabs/Tank/Bullet", () =>
            {
                GameObject b = Body("Bullet");
                b.AddComponent<Rigidbody2D>();
                b.AddComponent<TankBullet>();
                return b;
            });
            GameObject enemy = Host.Prefab("Prefabs/Tank/Enemy", () =>
            {
                GameObject e = Body("TankEnemy");
                e.AddComponent<Rigidbody2D>();
                // Enemy tanks carry a child named Gun with its own sprite.
                new GameObject("Gun").AddComponent<SpriteRenderer>().transform.parent = e.transform;
                e.AddComponent<TankEnemy>().proBullet = bullet;
                return e;
            });
            GameObject icon = Host.Prefab("Prefabs/Tank/EnemySmall", () => Body("EnemySmall"));
            GameObject bubble = Host.Prefab("Prefabs/UI/Bubble", () =>
            {
                Bubble b = new GameObject("Bubble").AddComponent<Bubble>();
                b.text = new GameObject("Text").AddComponent<Text>();
                b.text.transform.parent = b.transform;
                b.bordor = new GameObject("Border").AddComponent<Image>();
                b.bordor.transform.parent = b.transform;
                return b.gameObject;
            });
            Host.Prefab("Prefabs/Effect/EffectBoom", () => new GameObject("EffectBoom"));
            Host.Prefab("Prefabs/Effect/EffectCrash", () => new GameObject("EffectCrash"));
            Host.Prefab("Prefabs/UI/WinDialog", () => new GameObject("WinDialog"));
            Host.Prefab("Prefabs/UI/DefeatDialog", () => new GameObject("DefeatDialog"));
            Host.Build(() =>
            {
                GameObject g = new GameObject("Global");
                g.AddComponent<GM>();
                g.AddComponent<GlobalProfeb>().profebBubble = bubble;
                new GameObject("AudioManager").AddComponent<AudioManager>();
                GameObject canvas = new GameObject("Canvas");
                canvas.AddComponent<Canvas>();
                ui = new GameObject("UI");
                ui.transform.parent = canvas.transform;
                bubbles = new GameObject("Bubbles");
                bubbles.transform.parent = canvas.transform;
                GameObject camera = new GameObject("Camera");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                blocks = new GameObject("Blocks");
                timer = new GameObject("TextTime").AddComponent<Timer>();
                timer.gameObject.AddComponent<Text>();
                timer.timeTotle = 30f;
                GameObject bgm = new GameObject("Bgm");
                bgm.AddComponent<AudioSource>();
                bgm.AddComponent<MoveObject>().auto = false;

                player = Body("Player", 0f, -4f).AddComponent<TankPlayer>();
                player.gameObject.AddComponent<Rigidbody2D>();
                player.proBullet = bullet;
                player.anim = new GameObject("Look").AddComponent<TankPlayerAnim>();
                player.anim.gameObject.AddComponent<SpriteRenderer>();
                player.anim.transform.SetParent(player.transform, false);
                // Each direction gets one frame, so no animation list is empty.
                foreach (List<Sprite> frames in new[] { player.anim.animationSpritesUp, player.anim.animationSpritesDown,
                    player.anim.animationSpritesLeft, player.anim.animationSpritesRight })
                    frames.Add(new Sprite());

                global = g.AddComponent<TankGlobal>();
                global.enemys = new GameObject("Enemys");
                global.maxEnemy = 2;
                global.totleEnemy = enemies;
                global.target = target;
                global.profebs = new[] { enemy };
                global.locs = new[] { new GameObject("Loc1"), new GameObject("Loc2") };
                global.locs[0].transform.position = new Vector3(-6f, 5f, 0f);
                global.locs[1].transform.position = new Vector3(6f, 5f, 0f);
                global.profebSmall = icon;
                global.time = timer;
                global.player = player;
                global.isLast = isLast;

                TankStart start = new GameObject("TankStart").AddComponent<TankStart>();
                start.global = global;
                start.up = new GameObject("Up");
                // Only the lower curtain is given a RectTransform.
                start.down = new GameObject("Down", typeof(RectTransform));
                start.mid = new GameObject("Mid");
                start.text = new GameObject("Title");
                foreach (GameObject part in new[] { start.up, start.down, start.mid, start.text })
                    part.transform.parent = canvas.transform;
            });
        }

        // Any key opens the curtains; the game starts 2.09 s later.
        static void Begin()
        {
            Host.Frame();
            Host.Tap(KeyCode.Space);
            Host.Run(2.2f);
        }

        /// <summary>
        /// Spawned tanks are the Enemy objects parented under Blocks. Icons waiting in the queue
        /// sit under Enemys and are not counted.
        /// </summary>
        GameObject[] Tanks { get { return Host.Objects("Enemy").Where(e => e.transform.parent == blocks.transform).ToArray(); } }

        /// <summary>
        /// Single fails unless exactly one player bullet exists after the press. The 1.1 s wait is
        /// part of every shot, so two Fire calls are at least 1.1 s apart.
        /// </summary>
        GameObject Fire()
        {
            Host.Press(KeyCode.Space);
            Host.Frame();
            Host.Release(KeyCode.Space);
            GameObject shot = Host.Objects("Bullet").Single(b => b.GetComponent<TankBullet>().isPlayers);
            Host.Run(1.1f);
            return shot;
        }

        // P5: the queue of icons is built, two tanks spawn, Space fires; a shot on a tank and one on a queued icon
        // reach the target of two kills and win.
        [Fact]
        public void QueueSpawnsTanksAndShootingThemWins()
        {
            Battle(10, 2);
            Host.Frame();
            Transform[] icons = global.enemys.transform.Cast<Transform>().ToArray();
            Assert.Equal(10, icons.Length);
            // Icons 4 and 5 share a row and sit half a unit apart.
            Assert.Equal(new Vector3(0f, -1f, 0f), icons[5].localPosition);
            Assert.Equal(new Vector3(0.5f, -1f, 0f), icons[4].localPosition);

            Host.Tap(KeyCode.Space);
            Host.Run(2.2f);
            Assert.Equal(2, Tanks.Length);
            // Two tanks have spawned from the queue of 10, leaving 8 icons.
            Assert.Equal(8, global.enemys.transform.childCount);

            GameObject shot = Fire();
            Assert.Equal(new Vector2(0f, 5f), shot.GetComponent<Rigidbody2D>().velocity);
            GameObject tank = Tanks[0];
            Host.Trigger(shot, tank);
            Host.Frame();
            // Both objects were destroyed one frame after the hit, and destroyed Unity objects
            // compare as false.
            Assert.False(tank);
            Assert.False(shot);
            Host.Frame();

            // Shooting a queued icon also counts as a kill: 1 + 1 reaches the target of 2 and
            // wins.
            Host.Trigger(Fire(), global.enemys.transform.GetChild(0).gameObject);
            Assert.True(Pub.g_finish);
            Assert.Single(ui.transform.Cast<Transform>(), t => t.name == "WinDialog(Clone)");
            Assert.Empty(Host.Exceptions);
        }

        // P5: an enemy's shot on the player leaves the tank gone and opens the defeat dialog 1.4 s later.
        [Fact]
        public void EnemyShotOnThePlayerLoses()
        {
            Battle(4, 4);
            Begin();
            // By the time play starts, an enemy has already fired.
            GameObject shot = Host.Objects("Bullet").First(b => !b.GetComponent<TankBullet>().isPlayers);

            Host.Trigger(shot, player.gameObject);
            // The player is deactivated, not destroyed.
            Assert.False(player.gameObject.activeSelf);
            // The defeat dialog appears between 1.3 s and 1.5 s after the hit.
            Host.Run(1.3f);
            Assert.Empty(Host.Objects("DefeatDialog(Clone)"));
            Host.Run(0.2f);
            Assert.Single(Host.Objects("DefeatDialog(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        // P5: shooting the "Time" block cuts 3 s off the timer, and the timer running out loses.
        [Fact]
        public void ShootingTheTimeBlockCutsTheTimer()
        {
            Battle(4, 4);
            GameObject clock = null;
            Host.Build(() => clock = Body("Time", 0f, 2f));
            Begin();
            // The timer did not run during the intro; it starts with play.
            Assert.Equal(30f, timer.GetTime(), 0);

            Host.Trigger(Fire(), clock);
            // 30 s minus the 1.1 s spent in Fire, minus the 3 s cut, is about 26 s.
            Assert.Equal(26f, timer.GetTime(), 0);
            Host.Run(26.1f);
            Assert.Equal("0.0", timer.GetComponent<Text>().text);
            Assert.True(Pub.g_finish);
            Host.Run(0.6f);
            Assert.Single(Host.Objects("DefeatDialog(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>
        /// The boss shoots the player's bullet prefab. EnemyLastSmall has to be gone once play
        /// starts.
        /// </summary>
        GameObject Boss()
        {
            GameObject boss = null;
            Host.Build(() =>
            {
                boss = Body("EnemyLast", 0f, 10f);
                TankEnemyLast last = boss.AddComponent<TankEnemyLast>();
                last.proBullet = global.player.proBullet;
                last.arraySpeakText = new[] { BubbleKey.BubbleScareMe };
                Body("EnemyLastSmall");
            });
            return boss;
        }

        // P6: with the queue empty the boss sounds the alarm and slides 19 down over 55 s; a hit makes it taunt at
        // most once in 3 s, and touching the player kills.
        [Fact]
        public void BossSlidesDownTauntsAndKillsOnContact()
        {
            // An empty queue with isLast set makes this the boss battle.
            Battle(0, 1, isLast: true);
            GameObject boss = Boss();
            Pub.g_curLanguage = "english";
            // The English config has to be loaded for the bubble key to turn into its text.
            GM.Instance.loadConfig();
            Begin();
            Assert.Empty(Host.Objects("EnemyLastSmall"));

            Host.Trigger(Fire(), boss);
            // The two hits are 1.1 s apart, which is within 3 s, so only one taunt bubble appears.
            Host.Trigger(Fire(), boss);
            Assert.Equal("You scared me!", bubbles.transform.GetComponentInChildren<Bubble>().text.text);
            Assert.Single(bubbles.transform.Cast<Transform>());

            // About 57 s have passed since play started, past the 55 s slide, so the boss stops at
            // 10 − 19 = −9.
            Host.Run(52.8f);
            Assert.Equal(-9f, boss.transform.position.y, 3);

            Host.Trigger(boss, player.gameObject);
            Assert.False(player.gameObject.activeSelf);
            Host.Run(1.5f);
            Assert.Single(Host.Objects("DefeatDialog(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        // P6: reaching the LocFinish trigger wins half a second later and freezes the boss where it is.
        [Fact]
        public void ReachingTheFinishWinsAndFreezesTheBoss()
        {
            Battle(0, 1, isLast: true);
            GameObject boss = Boss();
            GameObject finish = null;
            Host.Build(() => { finish = Body("Exit", 0f, -5f); finish.tag = "LocFinish"; });
            Begin();
            // After 10 s the boss is partway down, between 9 and −9.
            Host.Run(10f);

            Host.Trigger(player.gameObject, finish);
            // isLastWin is set on the trigger itself. The win dialog follows 0.5 s later.
            Assert.True(global.isLastWin);
            Host.Frame();
            float y = boss.transform.position.y;
            Assert.InRange(y, -9f, 9f);
            Host.Run(0.5f);
            Assert.Single(Host.Objects("WinDialog(Clone)"));
            Host.Run(5f);
            // Five seconds on, the boss has not moved.
            Assert.Equal(y, boss.transform.position.y);
            Assert.Empty(Host.Exceptions);
        }
    }
}
