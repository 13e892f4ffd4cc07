using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StompTests : GameTest
    {
        /// <summary>
        /// stepCount is how many stomps the enemy takes before it stays squashed. stepped and
        /// canDead let it be stomped and killed at all.
        /// </summary>
        static GameObject Enemy(int stepCount)
        {
            GameObject enemy = LevelScene.Box("Mushroom", Vector3.zero, "Enemy");
            Stepped stepped = enemy.AddComponent<Stepped>();
            stepped.stepped = true;
            stepped.canDead = true;
            stepped.stepCount = stepCount;
            return enemy;
        }

        // L6: landing on an enemy squashes it flat for good, bounces the player up with the bounce sound, and the
        // player lives.
        [Fact]
        public void LandingOnAnEnemySquashesItAndBouncesThePlayer()
        {
            Player player = null;
            GameObject enemy = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(0f, 1f, 0f));
                enemy = Enemy(1);
            });
            Host.Frame();

            // A down normal means the player landed on top, which is the only contact that counts
            // as a stomp.
            Host.Collide(enemy, player.gameObject, Vector2.down);
            Assert.Equal(500f * Host.Step, player.GetComponent<Rigidbody2D>().velocity.y, 3);
            Assert.Single(Host.Objects("Audio: bounce"));
            Assert.False(player.IsDead);
            Host.Run(0.5f);
            // After 0.5 s the squash has settled and does not spring back.
            Assert.Equal(0.23f, enemy.transform.localScale.y, 3);
            Assert.Equal(-0.415f, enemy.transform.position.y, 3);
            Assert.Empty(Host.Exceptions);
        }

        // L6: before its last stomp the enemy springs back; a hit from the side squashes nothing.
        [Fact]
        public void EnemySpringsBackUntilItsLastStomp()
        {
            Player player = null;
            GameObject enemy = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(0f, 1f, 0f));
                enemy = Enemy(2);
            });
            Host.Frame();

            // With stepCount 2, the first stomp only squashes for a moment. By 0.3 s the scale and
            // position are back to where they started.
            Host.Collide(enemy, player.gameObject, Vector2.down);
            Host.Run(0.3f);
            Assert.Equal(Vector3.one, enemy.transform.localScale);
            Assert.Equal(Vector3.zero, enemy.transform.position);

            // A side contact neither squashes nor uses up a stomp, so the next downward hit is
            // still the last one.
            Host.Collide(enemy, player.gameObject, Vector2.left);
            Host.Run(0.1f);
            Assert.Equal(Vector3.one, enemy.transform.localScale);

            Host.Collide(enemy, player.gameObject, Vector2.down);
            Host.Run(0.3f);
            Assert.Equal(0.23f, enemy.transform.localScale.y, 3);
            // The final squash flattens to 0.23 high and widens to 1.5.
            Assert.Equal(1.5f, enemy.transform.localScale.x, 3);
        }
    }
}
