using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayerMoveTests : GameTest
    {
        // L1: on the ground the player runs at its top speed and faces the way it moves; the jump key gives an
        // upward push and the jump sound; on a 1-wide platform that took the moving layer it rides along.
        [Fact]
        public void PlayerRunsJumpsAndRidesAPlatform()
        {
            Player player = null;
            GameObject platform = null;
            int moving = LayerMask.NameToLayer("MoveAndRoutateGround");
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero, 1 | 1 << moving);
                platform = LevelScene.Box("Platform", new Vector3(0f, -1f, 0f));
                platform.AddComponent<AutoToMoveLayer>();
            });
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();

            Host.Axis("Horizontal", 1f);
            Host.Frame();
            Assert.Equal(moving, platform.layer);
            Assert.Equal(10f, body.velocity.x);
            Assert.True(player.GetIsRight());

            Host.Axis("Horizontal", -1f);
            Host.Frame();
            Assert.Equal(-10f, body.velocity.x);
            Assert.True(player.transform.localScale.x < 0f);

            Host.Axis("Horizontal", 0f);
            Host.Tap(KeyCode.Space);
            Assert.True(body.velocity.y > 0f);
            Assert.Single(Host.Objects("Audio: jump"));

            body.velocity = Vector2.zero;
            Host.Collide(player.gameObject, platform, Vector2.up, "Stay");
            Assert.Same(platform.transform, player.transform.parent);
            platform.transform.position += new Vector3(3f, 0f, 0f);
            Host.Frame();
            Assert.Equal(3f, player.transform.position.x, 3);

            player.transform.position = new Vector3(10f, 0f, 0f);
            Host.Collide(player.gameObject, platform, Vector2.up, "Stay");
            Assert.Null(player.transform.parent);
            Assert.Empty(Host.Exceptions);
        }

        // L1: a jump is still taken on the step after the ground is gone, not on the one after that, and a press
        // made in the air is not kept for the landing.
        [Fact]
        public void JumpIsGracedForOneStepAfterLeavingTheEdge()
        {
            Player player = null;
            GameObject ground = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                ground = LevelScene.Box("Ground", new Vector3(0f, -1f, 0f));
            });
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            Host.Frame();

            ground.SetActive(false);
            Host.Tap(KeyCode.Space);
            Assert.True(body.velocity.y > 0f);

            body.velocity = Vector2.zero;
            ground.SetActive(true);
            Host.Frame();
            ground.SetActive(false);
            Host.Frame();
            Host.Tap(KeyCode.Space);
            Assert.Equal(0f, body.velocity.y);

            ground.SetActive(true);
            Host.Frame();
            Assert.Equal(0f, body.velocity.y);
            Assert.Single(Host.Objects("Audio: jump"));
        }
    }
}
