using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PipeTests : GameTest
    {
        GameObject player, mouth;

        void BuildPipe(Direction direction)
        {
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero).gameObject;
                player.AddComponent<IntoPipe>();
                mouth = new GameObject("Pipe") { tag = "LocTrigger" };
                mouth.AddComponent<BoxCollider2D>();
                mouth.AddComponent<IntoPipeDirection>().direction = direction;
            });
            Host.Frame();
        }

        // L10: on a pipe mouth facing down, holding S slides the player in at 1 unit/s with the pipe sound; after
        // leaving the mouth, S does nothing.
        [Fact]
        public void HoldingDownOnAPipeMouthSlidesThePlayerIn()
        {
            BuildPipe(Direction.Down);
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();

            Host.Trigger(player, mouth);
            Host.Trigger(player, mouth, "Exit");
            Host.Press(KeyCode.S);
            Host.RunFrames(2);
            Assert.False(body.isKinematic);
            Assert.False(player.GetComponent<Player>().GetIsStop());

            Host.Trigger(player, mouth);
            Host.Frame();
            Assert.True(body.isKinematic);
            Assert.Equal(new Vector2(0f, -1f), body.velocity);
            Assert.True(player.GetComponent<Player>().GetIsStop());
            Assert.NotEmpty(Host.Objects("Audio: pipe"));
            Assert.Empty(Host.Exceptions);
        }

        // L10: under flipped gravity the keys are mirrored: W enters a pipe facing down, S does not.
        [Fact]
        public void FlippedGravityMirrorsThePipeKeys()
        {
            BuildPipe(Direction.Down);
            Pub.g_gravityDown = false;
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();

            Host.Trigger(player, mouth);
            Host.Press(KeyCode.S);
            Host.Frame();
            Assert.False(body.isKinematic);

            Host.Release(KeyCode.S);
            Host.Press(KeyCode.W);
            Host.Frame();
            Assert.True(body.isKinematic);
            Assert.Equal(new Vector2(0f, -1f), body.velocity);
        }
    }
}
