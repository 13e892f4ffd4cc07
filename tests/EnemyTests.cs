/*
 * Builds a level around a player with EnemyStage, adds one kind of enemy at a time and checks how
 * it fires, follows, jumps, stops and kills. Each check is made against the player's position and
 * the time Host runs. BuildLevel registers the dialog prefabs before the build and keeps the built
 * Player in a field. Each test therefore calls BuildLevel first, then moves player.transform to
 * step its enemies between states. Timings are checked from both sides, with one run just before a
 * threshold and one just after. Each test ends by checking that no exception was recorded.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemyTests : GameTest
    {
        /// <summary>
        /// This field is set inside BuildLevel's build step; the tests move and inspect it after
        /// BuildLevel returns.
        /// </summary>
        Player player;

        void BuildLevel(float playerX, float playerY = 0f)
        {
            // The dialog prefabs are registered before the build, so a defeat later in the test
            // can open one.
            EnemyStage.Dialogs();
            Host.Build(() =>
            {
                EnemyStage.Build();
                player = EnemyStage.Player(new Vector3(playerX, playerY, 0f));
                new GameObject("Camera").AddComponent<CameraScript>();
            });
        }

        /// <summary>
        /// Gives an enemy a rigid body and a unit box collider at the given position, so the tests
        /// can read its velocity.
        /// </summary>
        static Rigidbody2D Body(string name, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.transform.position = position;
            go.AddComponent<BoxCollider2D>();
            return go.AddComponent<Rigidbody2D>();
        }

        // E11: a shooting enemy fires at the player within its range, on either side, aiming at the player with its
        // attack face on for 0.5 s; enemies with the player farther away, left or right, hold their fire.
        [Fact]
        public void EnemyFiresOnlyAtAPlayerWithinRange()
        {
            // The shot is registered as a prefab before the level is built and then given to each
            // gun as profebAttack; fired copies are found by the name Shot(Clone).
            GameObject shot = Host.Prefab("Prefabs/EnemyShot", () =>
            {
                GameObject b = new GameObject("Shot");
                b.AddComponent<Rigidbody2D>();
                return b;
            });
            BuildLevel(10f);
            EnemyAttack near = null;
            Host.Build(() =>
            {
                // With the player at (10, 0), the guns at x 2 and x 18 are 8 units away and the
                // gun at x 13 is 3 units away, so only that gun is expected to fire.
                foreach (float x in new[] { 2f, 13f, 18f })
                {
                    EnemyAttack gun = new GameObject("Gun").AddComponent<EnemyAttack>();
                    gun.transform.position = new Vector3(x, 4f, 0f);
                    gun.profebAttack = shot;
                    gun.bulletSpeed = 2f;
                    gun.originalFace = new GameObject("Face");
                    gun.attackFace = new GameObject("AttackFace");
                    if (x == 13f) near = gun;
                }
            });

            Host.Frame();
            GameObject bullet = Assert.Single(Host.Objects("Shot(Clone)"));
            Assert.Equal(new Vector3(13f, 4f, 0f), bullet.transform.position);
            // The aim from (13, 4) to the player at (10, 0) is (-3, -4), of length 5. Normalised
            // to (-0.6, -0.8) and scaled by bulletSpeed 2, it gives (-1.2, -1.6).
            Assert.Equal(new Vector2(-1.2f, -1.6f), bullet.GetComponent<Rigidbody2D>().velocity);
            Assert.True(near.attackFace.activeSelf);
            Assert.False(near.originalFace.activeSelf);
            // After 0.5 s the faces swap back and there is still only one shot, so the gun does
            // not fire again while the player merely stays in range.
            Host.Run(0.5f);
            Assert.False(near.attackFace.activeSelf);
            Assert.True(near.originalFace.activeSelf);
            Assert.Single(Host.Objects("Shot(Clone)"));
            // The player leaves the range and comes back: the enemy fires again.
            player.transform.position = new Vector3(30f, 0f, 0f);
            Host.Frame();
            player.transform.position = new Vector3(10f, 0f, 0f);
            Host.Frame();
            Assert.Equal(2, Host.Objects("Shot(Clone)").Length);
            Assert.Empty(Host.Exceptions);
        }

        // E11: a follower keeps to its limits, a switch enemy jumps once its trigger is in range, and an enemy that
        // reaches a boundary on its left stops dead.
        [Fact]
        public void EnemiesFollowJumpAndStopWithinTheirLimits()
        {
            BuildLevel(9f, 3f);
            EnemyFollow follower = new GameObject("Follower").AddComponent<EnemyFollow>();
            // Only x following is switched on, limited to -5..5: with the player at x 9 the
            // follower stops at x 5, and its y stays 0.
            follower.x = true;
            follower.xLeft = -5f;
            follower.xRight = 5f;
            Rigidbody2D jumper = Body("Jumper", new Vector3(20f, 0f, 0f));
            EnemySwitch jump = jumper.gameObject.AddComponent<EnemySwitch>();
            jump.trigger = player.gameObject;
            // The trigger range is x 10 to 15. The player starts outside it at x 9 and is moved to
            // x 12 later to start the jumps.
            jump.start = 10;
            jump.end = 15;
            jump.interval = 1f;
            jump.repeatTime = 2f;
            Rigidbody2D walker = Body("Walker", new Vector3(30f, 0f, 0f));
            walker.gameObject.AddComponent<EnemyBoundary>();
            walker.velocity = new Vector2(-3f, -1f);
            GameObject boundary = new GameObject("Boundary") { layer = LayerMask.NameToLayer("Boundary") };
            boundary.AddComponent<BoxCollider2D>();
            // With default unit boxes, the boundary at x 28 spans 27.5 to 28.5 and the walker at x
            // 30 spans 29.5 to 30.5, so the first frame leaves the walker's velocity alone. Moved
            // to x 29, the boundary's right edge meets the walker's left edge.
            boundary.transform.position = new Vector3(28f, 0f, 0f);

            Host.Frame();
            Assert.Equal(new Vector3(5f, 0f, 0f), follower.transform.position);
            Assert.Equal(new Vector2(-3f, -1f), walker.velocity);
            boundary.transform.position = new Vector3(29f, 0f, 0f);
            player.transform.position = new Vector3(12f, 3f, 0f);
            Host.Frame();
            // Reaching the boundary zeroes the walker's velocity and makes it kinematic.
            Assert.Equal(Vector2.zero, walker.velocity);
            Assert.True(walker.isKinematic);

            // The player entered the range in the previous frame. At 0.95 s the 1 s interval has
            // not yet passed, and at 1.05 s it has, so the first jump shows only in the second
            // check.
            Host.Run(0.95f);
            Assert.Equal(0f, jumper.velocity.y);
            Host.Run(0.1f);
            Assert.True(jumper.velocity.y > 0f);
            // The trigger leaves the range and comes back: the jumps start again.
            float v = jumper.velocity.y;
            player.transform.position = new Vector3(20f, 3f, 0f);
            Host.Frame();
            player.transform.position = new Vector3(12f, 3f, 0f);
            Host.Run(1.1f);
            Assert.True(jumper.velocity.y > v);
            Assert.Empty(Host.Exceptions);
        }

        // E11: the hidden hazard turns deadly 0.5 s after the start, is harmless while the player is in the upper
        // left, and takes the player out on touch.
        [Fact]
        public void HiddenHazardTurnsDeadlyAndTakesThePlayerOut()
        {
            BuildLevel(10f, 6f);
            ColliderEnemyScript hazard = new GameObject("Hazard").AddComponent<ColliderEnemyScript>();
            hazard.gameObject.AddComponent<BoxCollider2D>();
            hazard.player = player.gameObject;
            // At 0.45 s the hazard is still tagged Default with its collider off; by 0.55 s it is
            // tagged Enemy, so the switch falls around 0.5 s.
            Host.Run(0.45f);
            Assert.Equal(Pub.STRING_TAG_DEFAULT, hazard.tag);
            Assert.False(hazard.GetComponent<Collider2D>().enabled);
            Host.Run(0.1f);
            Assert.Equal(Pub.STRING_TAG_ENEMY, hazard.tag);

            // The collider is on one frame after the player moves from (10, 6) to x 14, and the
            // trigger contact then deactivates the player.
            player.transform.position = new Vector3(14f, 6f, 0f);
            Host.Frame();
            Assert.True(hazard.GetComponent<Collider2D>().enabled);
            Host.Trigger(hazard.gameObject, player.gameObject);
            Assert.False(player.gameObject.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        // E11: the sun follows until its enemy reaches x 77, then stops following, moves off and can punch for 1.5 s.
        [Fact]
        public void SunStopsFollowingAndPunchesForAMoment()
        {
            BuildLevel(10f);
            SunEnemyScript sun = new GameObject("Sun").AddComponent<SunEnemyScript>();
            sun.enemy = new GameObject("Enemy");
            sun.gameObject.AddComponent<EnemyFollow>();
            // MoveObject and PunchFly start disabled so that the assertions can see the sun switch
            // them on.
            sun.gameObject.AddComponent<MoveObject>().enabled = false;
            sun.gameObject.AddComponent<PunchFly>().enabled = false;
            Host.Frame();
            Assert.NotNull(sun.GetComponent<EnemyFollow>());

            // With its enemy at x 77, the sun removes its EnemyFollow in the next frame and
            // enables MoveObject and PunchFly.
            sun.enemy.transform.position = new Vector3(77f, 0f, 0f);
            Host.Frame();
            Assert.Null(sun.GetComponent<EnemyFollow>());
            Assert.True(sun.GetComponent<MoveObject>().enabled);
            Assert.True(sun.GetComponent<PunchFly>().enabled);
            // PunchFly is still present at 1.45 s and gone by 1.55 s, so it is removed at about
            // 1.5 s.
            Host.Run(1.45f);
            Assert.NotNull(sun.GetComponent<PunchFly>());
            Host.Run(0.1f);
            Assert.Null(sun.GetComponent<PunchFly>());
            Assert.Empty(Host.Exceptions);
        }

        // E12: entering the crusher's area starts its machinery; the stone tracks the player, its collider on once
        // it comes out of the depth; touching it pins the player to it and carries them off; past z 275 the player
        // disappears behind the scene and dies, the effect plays, and the defeat dialog opens 2 s later.
        [Fact]
        public void StoneCrusherCarriesThePlayerIntoTheDepth()
        {
            BuildLevel(10f);
            EnemeyStoneStart area = null;
            EnemyStoneScript crusher = null;
            Host.Build(() =>
            {
                MoveObject rig = new GameObject("StoneRig").AddComponent<MoveObject>();
                // The rig runs only when started, and only once: a single step raising z by 6 over
                // 1 s.
                rig.auto = rig.loop = false;
                rig.arrayMove = new[] { new MoveAction { time = 1f, z = 6f } };
                crusher = new GameObject("EnemyStone").AddComponent<EnemyStoneScript>();
                crusher.transform.parent = rig.transform;
                // Local z -5 under the rig at the origin puts the stone at world z -5 until the
                // rig moves.
                crusher.transform.localPosition = new Vector3(0f, 0f, -5f);
                crusher.gameObject.AddComponent<BoxCollider2D>().enabled = false;
                MoveObject sink = crusher.gameObject.AddComponent<MoveObject>();
                sink.auto = sink.loop = false;
                // The stone's own mover is a single 3 s step with z 300, started only later.
                sink.arrayMove = new[] { new MoveAction { time = 3f, z = 300f } };
                crusher.stone = crusher.gameObject;
                crusher.effect = new GameObject("Effect");
                crusher.effect.AddComponent<Animator>();
                crusher.effect.SetActive(false);
                area = new GameObject("Area").AddComponent<EnemeyStoneStart>();
                area.gameObject.AddComponent<BoxCollider2D>();
                area.actionObjs = new[] { rig.gameObject };
            });
            Host.Frame();
            // After one frame the stone stands at the player's x and y, still at its starting
            // depth.
            Assert.Equal(new Vector3(10f, 0f, -5f), crusher.transform.position);

            // Entering the area starts the rig listed in actionObjs; the player then moves to (12,
            // 1), and the stone tracks it.
            Host.Trigger(area.gameObject, player.gameObject);
            player.transform.position = new Vector3(12f, 1f, 0f);
            Host.Run(0.5f);
            // Half of the rig's 1 s step has passed, so z is -5 + 3 = -2, while x and y match the
            // player; the collider stays off.
            Assert.Equal(new Vector3(12f, 1f, -2f), crusher.transform.position);
            Assert.False(crusher.GetComponent<BoxCollider2D>().enabled);
            // By 1.1 s the rig's 1 s step is complete and the stone's collider is on.
            Host.Run(0.6f);
            Assert.True(crusher.GetComponent<BoxCollider2D>().enabled);

            Host.Trigger(crusher.gameObject, player.gameObject);
            player.transform.position = new Vector3(15f, 2f, 0f);
            Host.Run(1f);
            // Touching the stone pins the player to it: the move to (15, 2) is undone, and after 1
            // s the player is back at the stone's (12, 1), up to 2 units behind it in z and
            // already past z 50.
            Assert.Equal(new Vector2(12f, 1f), (Vector2)player.transform.position);
            Assert.InRange(player.transform.position.z, crusher.transform.position.z - 2f, crusher.transform.position.z);
            Assert.True(player.transform.position.z > 50f);
            Assert.False(player.IsDead);
            // 2.1 s later the player is dead, its sprite is drawn at sorting order -100, and the
            // effect object is active.
            Host.Run(2.1f);
            Assert.True(player.IsDead);
            Assert.Equal(-100, player.transform.Find("Sprite").GetComponent<SpriteRenderer>().sortingOrder);
            Assert.True(crusher.effect.activeSelf);
            // The defeat dialog is absent 1.5 s later and present after 0.6 s more, so it opens
            // about 2 s after the death.
            Host.Run(1.5f);
            Assert.Null(EnemyStage.Dialog("DefeatDialog"));
            Host.Run(0.6f);
            Assert.NotNull(EnemyStage.Dialog("DefeatDialog"));
            Assert.Empty(Host.Exceptions);
        }
    }
}
