/*
 * Builds movers from LevelScene.Mover with lists of MoveAction steps and checks them running on
 * their own and when other components start or stop them. Those components are trigger zones,
 * BlockStop on the player's death, SmashScript's three-block condition and NotOffset's placing.
 * Movers built with false stay put until something starts them, as the door, the waiting mover and
 * the smash movers show. Movers built with true move from the first frame.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MoverTests : GameTest
    {
        // L8: a mover with one move step ends its step displaced by it, and stays there.
        [Fact]
        public void MoverEndsItsStepDisplaced()
        {
            MoveObject mover = null;
            Host.Build(() =>
            {
                mover = LevelScene.Mover("Trap", true, LevelScene.Step(ActionType.Move, 1f, x: 2f));
                mover.transform.position = new Vector3(5f, 1f, 0f);
            });

            // The step moves x by 2 over 1 s, so from (5,1,0) the mover ends at (7,1,0). The extra
            // 0.5 s shows it stays there rather than carrying on.
            Host.Run(1.5f);
            Assert.Equal(new Vector3(7f, 1f, 0f), mover.transform.localPosition);
            Assert.Empty(Host.Exceptions);
        }

        // L8: steps run in turn: a delay waits, a step with a negative time takes its length over its speed, a rotation
        // adds to the turn and a scale step reaches its scale.
        [Fact]
        public void StepsRunInTurn()
        {
            MoveObject mover = null;
            Host.Build(() => mover = LevelScene.Mover("Door", true,
                LevelScene.Step(ActionType.Delay, 1f),
                LevelScene.Step(ActionType.Move, -1f, 3f, 4f, speed: 2f),
                new MoveAction { type = ActionType.Rotate, time = 0.5f, z = 90f },
                new MoveAction { type = ActionType.Scale, time = 0.5f, x = 2f, y = 2f, z = 1f }));

            // The first second is the delay step, so the mover has not left the origin yet.
            Host.Run(1f);
            Assert.Equal(Vector3.zero, mover.transform.localPosition);
            // The move has time -1, so its duration is its length over its speed: the vector (3,4)
            // is 5 long, and 5 / 2 = 2.5 s.
            Host.Run(2.5f);
            Assert.Equal(new Vector3(3f, 4f, 0f), mover.transform.localPosition);
            // The rotation and the scale take 0.5 s each, so one more second finishes both.
            Host.Run(1f);
            Assert.Equal(90f, mover.transform.eulerAngles.z, 1);
            Assert.Equal(new Vector3(2f, 2f, 1f), mover.transform.localScale);
        }

        // L8: a trigger zone starts its waiting movers once, however long the player stays.
        [Fact]
        public void TriggerZoneStartsItsMoversOnce()
        {
            GameObject player = null, zone = null;
            MoveObject door = null, auto = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero).gameObject;
                door = LevelScene.Mover("Door", false, LevelScene.Step(ActionType.Move, 1f, y: 2f));
                auto = LevelScene.Mover("Auto", true, LevelScene.Step(ActionType.Move, 1f, y: 2f));
                zone = new GameObject("Zone");
                zone.AddComponent<BoxCollider2D>();
                zone.AddComponent<TriggerScript>().arrayObjects = new[] { door.gameObject, auto.gameObject };
            });
            Host.Frame();

            // The zone sees the player stay twice, 0.5 s apart, while the door's step is under
            // way. The door still ends exactly 2 up, so the second Stay did not start it again.
            Host.Trigger(zone, player, "Stay");
            Host.Run(0.5f);
            Host.Trigger(zone, player, "Stay");
            Host.Run(2f);
            Assert.Equal(new Vector3(0f, 2f, 0f), door.transform.position);
            Assert.Equal(new Vector3(0f, 2f, 0f), auto.transform.position);
            Assert.Empty(Host.Exceptions);
        }

        // L8: a zone whose list has lost an object logs it instead of failing at the start.
        [Fact]
        public void ZoneLogsAMissingObject()
        {
            Host.Build(() => new GameObject("Zone").AddComponent<TriggerScript>().arrayObjects = new GameObject[] { null });
            Host.Frame();

            Assert.Empty(Host.Exceptions);
            // Starting the zone must turn the null entry into a logged line with this prefix
            // rather than an exception.
            Assert.Contains(Host.Log, line => line.StartsWith("出问题了"));
        }

        // L8: when the player dies, BlockStop stops its movers where they are, once, and their following ends.
        [Fact]
        public void DeadPlayerStopsTheBlocksMovers()
        {
            GameObject player = null, enemy = null;
            MoveObject running = null, waiting = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero).gameObject;
                running = LevelScene.Mover("Block", true, LevelScene.Step(ActionType.Move, 2f, x: 4f));
                running.gameObject.AddComponent<EnemyFollow>();
                waiting = LevelScene.Mover("Waiting", false, LevelScene.Step(ActionType.Move, 1f, x: 4f));
                new GameObject("BlockStop").AddComponent<BlockStop>().arrayObjects = new[] { running.gameObject, waiting.gameObject };
                enemy = new GameObject("Enemy") { tag = "Enemy" };
                enemy.AddComponent<BoxCollider2D>();
            });

            // After 1 s of its 2 s, 4-unit step, the running mover is near x 2, which the later
            // range of 1.5 to 2.5 allows for.
            Host.Run(1f);
            // Touching the Enemy-tagged collider kills the player.
            Host.Trigger(player, enemy);
            Assert.True(player.GetComponent<Player>().IsDead);
            // This frame lets BlockStop react to the death before the stopping point is read. The
            // two further seconds must then leave x unchanged.
            Host.Frame();
            float stoppedAt = running.transform.position.x;
            Host.Run(2f);
            Assert.InRange(stoppedAt, 1.5f, 2.5f);
            Assert.Equal(stoppedAt, running.transform.position.x);
            Assert.Null(running.GetComponent<EnemyFollow>());
            Assert.Empty(Host.Exceptions);
        }

        // L8: once all three hidden blocks show, the smash starts its movers, drops the listed colliders and keeps the
        // player from jumping.
        [Fact]
        public void SmashStartsWhenAllThreeBlocksShow()
        {
            GameObject player = null, wall = null;
            SpriteRenderer[] blocks = new SpriteRenderer[3];
            MoveObject[] movers = new MoveObject[4];
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero).gameObject;
                for (int i = 0; i < 3; i++) blocks[i] = new GameObject("Block" + i).AddComponent<SpriteRenderer>();
                for (int i = 0; i < 4; i++) movers[i] = LevelScene.Mover("Smash" + i, false, LevelScene.Step(ActionType.Move, 0f, y: -3f));
                wall = new GameObject("Wall");
                wall.AddComponent<BoxCollider2D>();
                SmashScript smash = new GameObject("Smash").AddComponent<SmashScript>();
                smash.condition1 = blocks[0].gameObject;
                smash.condition2 = blocks[1].gameObject;
                smash.condition3 = blocks[2].gameObject;
                smash.plant1 = movers[0].gameObject;
                smash.plant2 = movers[1].gameObject;
                smash.hammar = movers[2].gameObject;
                smash.sceen = movers[3].gameObject;
                smash.noCollider = new[] { wall };
            });
            // With one of the three block renderers off the condition is not met. After two frames
            // the first mover is still at y 0 and the jump force keeps its 400.
            blocks[1].enabled = false;

            Host.RunFrames(2);
            Assert.Equal(0f, movers[0].transform.position.y);
            Assert.Equal(400f, player.GetComponent<Player>().GetJumpForce());

            blocks[1].enabled = true;
            // All three renderers are on again, and the movers' steps take 0 s, so within two
            // frames each is at y -3. In the same frames the wall loses its collider and the jump
            // force falls to 0.
            Host.RunFrames(2);
            Assert.All(movers, m => Assert.Equal(-3f, m.transform.position.y));
            Assert.False(wall.GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(0f, player.GetComponent<Player>().GetJumpForce());
            Assert.Empty(Host.Exceptions);
        }

        // L8: NotOffset sets its place, then switches its mover on, which moves from there.
        [Fact]
        public void NotOffsetMoverStartsFromItsPlace()
        {
            MoveObject mover = null;
            Host.Build(() =>
            {
                mover = LevelScene.Mover("Platform", true, LevelScene.Step(ActionType.Move, 0f, x: 1f));
                mover.enabled = false;
                NotOffset place = mover.gameObject.AddComponent<NotOffset>();
                place.x = 10f;
                // The mover starts at (3,3,0) and disabled, so only NotOffset can switch it on.
                mover.transform.position = new Vector3(3f, 3f, 0f);
            });

            Host.Frame();
            // After one frame NotOffset has put the mover at x 10. Its y was never set on
            // NotOffset and comes out as 0.
            Assert.Equal(new Vector3(10f, 0f, 0f), mover.transform.position);
            Host.Run(0.2f);
            // The step of x 1 takes 0 s, so once enabled the mover goes from 10 to 11, not from
            // the 3 it was built at.
            Assert.Equal(new Vector3(11f, 0f, 0f), mover.transform.position);
        }
    }
}
