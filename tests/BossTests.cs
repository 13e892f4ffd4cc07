/*
 * Recreates the boss levels 1_14, 1_23 and 1_5, plus the icon stomp, from EnemyStage pieces, then
 * drives them through time and contacts. The checks cover the hand-over of control and the win or
 * defeat dialogs. BuildDuel and BuildLevel1_5 fill the fields their tests read. xUnit creates a
 * new instance for each test, so those fields only ever hold the current test's objects. Dialog
 * timing is checked on both sides of the delay: the dialog is absent just before the expected
 * moment and present just after. After building, the language is set to english and the config
 * reloaded, so bubble text can be compared with English strings.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BossTests : GameTest
    {
        /// <summary>
        /// -1 sets every bit of the mask, so the ground check given it through
        /// EnemyStage.Serialized accepts any layer.
        /// </summary>
        static readonly LayerMask Everything = -1;

        Player player;
        OppsiteBoss boss;
        CameraScript follow;
        CameraScript1_14 director;
        GameObject bar;

        // Level 1_14 as its scene holds it: the duel's camera and countdown, the player and the boss with their HP.
        void BuildDuel()
        {
            EnemyStage.Dialogs();
            // The bullet prefab has a collider, a Rigidbody2D and NormalBullet. A copy of it
            // placed next to the player is what zeroes the player's HP in the knock-out test.
            GameObject bullet = Host.Prefab("Prefabs/BossBullet", () =>
            {
                GameObject b = new GameObject("BossBullet");
                b.AddComponent<BoxCollider2D>();
                b.AddComponent<Rigidbody2D>();
                b.AddComponent<NormalBullet>();
                return b;
            });
            GameObject bubble = Host.Prefab("Prefabs/BossBubble", () =>
            {
                GameObject b = new GameObject("BossBubble");
                new GameObject("Text").AddComponent<TextMesh>().transform.parent = b.transform;
                return b;
            });
            Host.Build(() =>
            {
                EnemyStage.Build();
                EnemyStage.Ground(20f, 60f);
                player = EnemyStage.Player(new Vector3(10f, 0f, 0f));
                player.gameObject.AddComponent<CharactorHp>();
                GameObject b = EnemyStage.Character("Boss", new Vector3(25f, 0f, 0f));
                // m_WhatIsGround is set by name through EnemyStage.Serialized, here to the
                // every-layer mask.
                EnemyStage.Serialized(b.AddComponent<EnemyMoveScript>(), "m_WhatIsGround", Everything);
                b.AddComponent<CharactorHp>();
                boss = b.AddComponent<OppsiteBoss>();
                boss.arrayProfebBullet = new[] { bullet };
                boss.profebBubble = bubble;
                boss.arraySpeakText = new[] { BubbleKey.BubbleStart };
                bar = new GameObject("BossHp");
                new GameObject("Bar").transform.parent = bar.transform;
                // The HP bar reads the boss's CharactorHp. Its inactive Cross is expected to turn
                // on once that HP reaches 0.
                HpScript hp = bar.AddComponent<HpScript>();
                hp.Hp = b.GetComponent<CharactorHp>();
                hp.cross = new GameObject("Cross");
                hp.cross.SetActive(false);

                GameObject camera = new GameObject("Camera");
                // The camera starts at x 0. 0.25 s into the countdown it is expected at x 18, with
                // CameraScript disabled.
                camera.transform.position = new Vector3(0f, 3f, -10f);
                follow = camera.AddComponent<CameraScript>();
                director = camera.AddComponent<CameraScript1_14>();
                director.number1 = EnemyStage.UiImage("1");
                director.number2 = EnemyStage.UiImage("2");
                director.number3 = EnemyStage.UiImage("3");
                director.fight = EnemyStage.UiImage("Fight");
                director.k = EnemyStage.UiImage("K");
                director.o = EnemyStage.UiImage("O");
                director.player = player.gameObject;
                director.boss = b;
            });
            // The language is set after Host.Build and before loadConfig, so the config reload
            // uses English.
            Pub.g_curLanguage = "english";
            GM.Instance.loadConfig();
        }

        // E4: the 3-2-1-FIGHT countdown freezes everyone, then hands control to the player and the boss, who walks
        // toward the player; the boss's HP at 0 crosses its bar and opens the win dialog.
        [Fact]
        public void CountdownHandsTheDuelToPlayerAndBossAndTheBossCanBeBeaten()
        {
            BuildDuel();
            // During the countdown the player, the boss and the follow camera are all disabled.
            Host.Run(0.25f);
            Assert.False(player.enabled);
            Assert.False(boss.enabled);
            Assert.False(follow.enabled);
            Assert.Equal(18f, follow.transform.position.x);

            // By 5.2 s in total, all four countdown images are destroyed; this is checked with ==
            // null, which Unity overloads for destroyed objects. Control is restored, and the boss
            // walks left at -10 toward the player at x 10.
            Host.Run(4.95f);
            Assert.True(director.number1 == null && director.number2 == null && director.number3 == null && director.fight == null);
            Assert.True(player.enabled && boss.enabled && follow.enabled);
            Assert.False(player.GetIsStop());
            Assert.Equal(-10f, boss.GetComponent<Rigidbody2D>().velocity.x);

            // After two hurts of 60, the cross is on by 0.45 s, and the win dialog opens between
            // 0.45 and 0.55 s.
            boss.Hurt(60);
            boss.Hurt(60);
            Host.Run(0.45f);
            Assert.True(bar.GetComponent<HpScript>().cross.activeSelf);
            Assert.Null(EnemyStage.Dialog("WinDialog"));
            Host.Run(0.1f);
            Assert.NotNull(EnemyStage.Dialog("WinDialog"));
            Assert.Empty(Host.Exceptions);
        }

        // E4: a boss bullet that reaches the player zeroes the player's HP: one second later K and O drop in with
        // the KO sound, and the defeat dialog follows the duel's longer delay.
        [Fact]
        public void PlayerHitInTheDuelShowsKnockOut()
        {
            BuildDuel();
            // Running 5.2 s takes the duel past the countdown. The shot is placed at x 11, one
            // unit to the right of the player.
            Host.Run(5.2f);
            GameObject shot = Object.Instantiate(boss.arrayProfebBullet[0], new Vector3(11f, 0f, 0f), Quaternion.identity);
            Host.Frame();

            // The trigger sets the player's HP to 0 at once. K stays in place for 0.95 s, and the
            // "ko" sound starts between 0.95 and 1.05 s.
            Host.Trigger(player.gameObject, shot);
            Assert.Equal(0, player.GetComponent<CharactorHp>().HpValue);
            Vector3 k = director.k.transform.localPosition;
            Host.Run(0.95f);
            Assert.Equal(k, director.k.transform.localPosition);
            Assert.Empty(Host.Objects("Audio: ko"));
            Host.Run(0.1f);
            Assert.NotEmpty(Host.Objects("Audio: ko"));
            // By 2.15 s after the hit, K has moved 1000 along z and O sits at z 1000. The defeat
            // dialog is still absent then and appears 1 s later.
            Host.Run(1.1f);
            Assert.Equal(k + new Vector3(0f, 0f, 1000f), director.k.transform.localPosition);
            Assert.Equal(1000f, director.o.transform.localPosition.z, 3);
            Assert.Null(EnemyStage.Dialog("DefeatDialog"));
            Host.Run(1f);
            Assert.NotNull(EnemyStage.Dialog("DefeatDialog"));
            Assert.Empty(Host.Exceptions);
        }

        // E6: in level 1_23, past x 67.9 the boss walks left; touching the player it re-bounds the camera, blocks
        // the way, makes the player cry, taunts after 1.5 s and opens the defeat dialog after 4 s.
        [Fact]
        public void LeftBossWalksLeftAndItsTouchIsADefeat()
        {
            LeftBoss left = null;
            CameraScript camera = null;
            GameObject speaker = null;
            EnemyStage.Dialogs();
            Host.Build(() =>
            {
                EnemyStage.Build();
                EnemyStage.Ground(70f, 40f);
                player = EnemyStage.Player(new Vector3(60f, 0f, 0f));
                camera = new GameObject("Camera").AddComponent<CameraScript>();
                camera.gameObject.AddComponent<CameraFollow1_23>().finish = new GameObject("Finish");
                camera.GetComponent<CameraFollow1_23>().finish.transform.position = new Vector3(50f, 0f, 0f);
                GameObject b = EnemyStage.Character("LeftBoss", new Vector3(80f, 0f, 0f));
                EnemyStage.Serialized(b.AddComponent<EnemyMoveScript>(), "m_WhatIsGround", Everything);
                left = b.AddComponent<LeftBoss>();
                left.camera = camera.gameObject;
                left.speakEnemy = speaker = new GameObject("Enemy");
                left.block = new GameObject("Block");
                left.block.SetActive(false);
            });
            Pub.g_curLanguage = "english";
            GM.Instance.loadConfig();

            Host.Frame();
            // At x 64 the player is short of the threshold, so the boss at x 80 stays still with
            // velocity 0. At x 68 it walks left at -10.
            player.transform.position = new Vector3(64f, 0f, 0f);
            Host.Frame();
            Assert.Equal(0f, left.GetComponent<Rigidbody2D>().velocity.x);
            player.transform.position = new Vector3(68f, 0f, 0f);
            Host.Frame();
            Assert.Equal(-10f, left.GetComponent<Rigidbody2D>().velocity.x);

            // The boss touching the player switches off CameraFollow1_23 and sets the camera's
            // minimum width to 11.05. It also turns on the block and replaces the player's
            // Animator with the "mess_cry" sprite.
            Host.Trigger(left.gameObject, player.gameObject);
            Host.Frame();
            Assert.False(camera.GetComponent<CameraFollow1_23>().enabled);
            Assert.Equal(11.05f, camera.m_MinWidth);
            Assert.True(left.block.activeSelf);
            Transform look = player.transform.Find("Sprite");
            Assert.Null(look.GetComponent<Animator>());
            Assert.Equal("mess_cry", look.GetComponent<SpriteRenderer>().sprite.name);
            // The taunt bubble is found by its path under Canvas/Bubbles. Its target is the
            // speakEnemy object rather than the boss itself.
            Host.Run(1.5f);
            Bubble bubble = GameObject.Find("Canvas/Bubbles/Bubble(Clone)").GetComponent<Bubble>();
            Assert.Equal("It seems I can fly!", bubble.text.text);
            Assert.Equal(speaker, bubble.target);
            Assert.Null(EnemyStage.Dialog("DefeatDialog"));
            Host.Run(2.5f);
            Assert.NotNull(EnemyStage.Dialog("DefeatDialog"));
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>
        /// Fields for level 1_5, filled by BuildLevel1_5 and read by its two tests.
        /// </summary>
        PlayerBoss steered;
        EnemyPlayer hero;
        ShakeCamera shake;

        // Level 1_5 as its scene holds it: the boss the player steers, the ground it shakes, and the AI hero.
        void BuildLevel1_5()
        {
            EnemyStage.Dialogs();
            Host.Build(() =>
            {
                EnemyStage.Build();
                // The ground carries a ShakeCamera that starts disabled. It is given to the
                // steered boss as its ground, and the shake trigger later switches it on.
                shake = EnemyStage.Ground(20f, 60f).AddComponent<ShakeCamera>();
                shake.enabled = false;
                GameObject b = EnemyStage.Character("PlayerBoss", new Vector3(5f, 0f, 0f));
                // The steered boss carries the enemy tag and the AI hero carries the player tag,
                // the reverse of which side controls each.
                b.tag = Pub.STRING_TAG_ENEMY;
                steered = b.AddComponent<PlayerBoss>();
                EnemyStage.Serialized(steered, "m_WhatIsGround", Everything);
                steered.m_TopPlant = new GameObject("TopPlant");
                steered.ground = shake.gameObject;
                GameObject h = EnemyStage.Character("EnemyPlayer", new Vector3(30f, 0f, 0f));
                h.tag = Pub.STRING_TAG_PLAYER;
                h.AddComponent<PolygonCollider2D>();
                hero = h.AddComponent<EnemyPlayer>();
                EnemyStage.Serialized(hero, "m_WhatIsGround", Everything);
            });
        }

        // E7: the player steers the boss with the axis and shakes the ground; after 10 s the hero runs left, jumps
        // at a jump trigger and, reaching the finish, wins the level.
        [Fact]
        public void HeroRunsAfterTenSecondsJumpsAndReachesTheFinish()
        {
            BuildLevel1_5();
            // Axis 1 held for two frames gives the boss an x velocity of 10. The axis is reset to
            // 0 before the 9.9 s wait.
            Host.Axis("Horizontal", 1f);
            Host.Frame();
            Host.Frame();
            Assert.Equal(10f, steered.GetComponent<Rigidbody2D>().velocity.x);
            GameObject quake = new GameObject("Quake") { tag = Pub.STRING_TAG_LOC_SHAKE };
            quake.AddComponent<BoxCollider2D>();
            Host.Trigger(steered.gameObject, quake);
            Assert.True(shake.enabled);
            Host.Axis("Horizontal", 0f);

            // The hero is still standing at 9.9 s and running left at -10 by 10 s.
            Host.Run(9.9f);
            Assert.Equal(0f, hero.GetComponent<Rigidbody2D>().velocity.x);
            Host.Run(0.1f);
            Assert.Equal(-10f, hero.GetComponent<Rigidbody2D>().velocity.x);

            GameObject jump = new GameObject("Jump");
            jump.AddComponent<BoxCollider2D>();
            jump.AddComponent<LocEnemyPlayerJump>();
            // The jump trigger lifts the hero only after a short delay: vertical velocity is 0 at
            // 0.08 s and positive by 0.13 s.
            Host.Trigger(jump, hero.gameObject);
            Host.Run(0.08f);
            Assert.Equal(0f, hero.GetComponent<Rigidbody2D>().velocity.y);
            Host.Run(0.05f);
            Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y > 0f);

            GameObject finish = new GameObject("Finish") { tag = Pub.STRING_TAG_LOC_FINISH };
            finish.AddComponent<BoxCollider2D>();
            // The finish stops the hero completely, and the win dialog opens between 0.45 and 0.55
            // s later.
            Host.Trigger(finish, hero.gameObject);
            Assert.Equal(Vector2.zero, hero.GetComponent<Rigidbody2D>().velocity);
            Host.Run(0.45f);
            Assert.Null(EnemyStage.Dialog("WinDialog"));
            Host.Run(0.1f);
            Assert.NotNull(EnemyStage.Dialog("WinDialog"));
            Assert.Empty(Host.Exceptions);
        }

        // E7: the boss running into the hero kills it: the hero stops, and 3 s later the boss is frozen and the
        // defeat dialog opens.
        [Fact]
        public void BossKillingTheHeroIsADefeat()
        {
            BuildLevel1_5();
            Host.Frame();
            // The boss running into the hero kills it at once. The dialog opens between 2.9 and
            // 3.05 s, at which point the boss's max speed is 0 and CanJump is false.
            Host.Collide(hero.gameObject, steered.gameObject, Vector2.left);
            Assert.True(hero.IsDead);
            Host.Run(2.9f);
            Assert.Null(EnemyStage.Dialog("DefeatDialog"));
            Host.Run(0.15f);
            Assert.NotNull(EnemyStage.Dialog("DefeatDialog"));
            Assert.Equal(0f, steered.m_MaxSpeed);
            Assert.False(steered.CanJump);
            Assert.Empty(Host.Exceptions);
        }

        // P13: stomping the boss's icon takes 500 from the boss's HP and bounces the player up; stomping the
        // player's own icon kills the player.
        [Fact]
        public void StompingTheIconsHurtsTheBossOrThePlayer()
        {
            IconStep bossIcon = null, playerIcon = null;
            Host.Build(() =>
            {
                EnemyStage.Build();
                new GameObject("Camera").AddComponent<CameraScript>();
                player = EnemyStage.Player(new Vector3(0f, 2f, 0f));
                player.gameObject.AddComponent<CharactorHp>();
                GameObject b = EnemyStage.Character("Boss", new Vector3(20f, 0f, 0f));
                b.AddComponent<EnemyMoveScript>();
                // With the boss's HP at 600, one stomp on the boss icon leaves 100, so 500 is
                // taken.
                b.AddComponent<CharactorHp>().HpValue = 600;
                boss = b.AddComponent<OppsiteBoss>();
                foreach (bool own in new[] { false, true })
                {
                    IconStep icon = new GameObject(own ? "PlayerIcon" : "BossIcon").AddComponent<IconStep>();
                    icon.gameObject.AddComponent<BoxCollider2D>();
                    // isPlayers false marks the boss's icon and true marks the player's own icon.
                    icon.isPlayers = own;
                    icon.Player = player.gameObject;
                    icon.Boss = b;
                    if (own) playerIcon = icon; else bossIcon = icon;
                }
            });
            Host.Frame();

            Host.Collide(bossIcon.gameObject, player.gameObject, Vector2.down);
            Assert.Equal(100, boss.GetComponent<CharactorHp>().HpValue);
            // The bounce sets the velocity to 400 × Time.fixedDeltaTime upward, with x at 0.
            Assert.Equal(new Vector2(0f, 400f * Time.fixedDeltaTime), player.GetComponent<Rigidbody2D>().velocity);
            Assert.False(player.IsDead);

            Host.Collide(playerIcon.gameObject, player.gameObject, Vector2.down);
            Assert.Equal(0, player.GetComponent<CharactorHp>().HpValue);
            Assert.True(player.IsDead);
            Assert.Empty(Host.Exceptions);
        }
    }
}
