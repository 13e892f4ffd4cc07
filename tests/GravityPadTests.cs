/*
 * Checks the gravity pad: a player landing on it reverses gravity for both physics engines and for
 * the player, while a dead player leaves gravity as it was. The pad's child "Look" carries the
 * renderer whose material shows the pad's state. The Ground object's ShakeCamera stays disabled
 * until a flip switches it on.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GravityPadTests : GameTest
    {
        // L9: landing on a gravity pad flips gravity, rolls and mirrors the player, pushes it off the pad, shakes the
        // ground and shows the pad's flipped look; the colliders kept for flipped gravity come on.
        [Fact]
        public void LandingOnAPadFlipsGravity()
        {
            GameObject player = null, pad = null, ceiling = null;
            ShakeCamera shake = null;
            // Two distinct materials, so Assert.Same can tell which one the pad shows.
            Material up = new Material(), down = new Material();
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(0f, 1f, 0f)).gameObject;
                shake = new GameObject("Ground").AddComponent<ShakeCamera>();
                shake.enabled = false;
                pad = new GameObject("Shift");
                pad.AddComponent<BoxCollider2D>();
                new GameObject("Look").transform.parent = pad.transform;
                pad.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
                ShiftScript shift = pad.AddComponent<ShiftScript>();
                shift.shakeObject = shake.gameObject;
                shift.mu = up;
                shift.md = down;
                ceiling = new GameObject("Ceiling");
                ceiling.AddComponent<BoxCollider2D>();
                ceiling.AddComponent<EnableGravity>();
            });
            Host.Frame();
            // After the first frame, with gravity still down, the ceiling collider is off and the
            // pad shows md.
            Assert.False(ceiling.GetComponent<BoxCollider2D>().enabled);
            Assert.Same(down, pad.transform.GetChild(0).GetComponent<Renderer>().material);

            Host.Collide(pad, player, Vector2.down);
            Assert.False(Pub.g_gravityDown);
            // Gravity flips to +9.81 on y in both 2D and 3D physics.
            Assert.Equal(new Vector2(0f, 9.81f), Physics2D.gravity);
            Assert.Equal(new Vector3(0f, 9.81f, 0f), Physics.gravity);
            Assert.True(player.transform.Find("Sprite").GetComponent<SpriteRenderer>().flipX);
            Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0f);
            Assert.True(shake.enabled);
            Assert.NotEmpty(Host.Objects("Audio: convert"));

            Host.Run(0.1f);
            // 0.1 s later the player has rolled to 180 degrees about z, the ceiling collider is on
            // and the pad shows mu.
            Assert.Equal(180f, player.transform.eulerAngles.z, 1);
            Assert.True(ceiling.GetComponent<BoxCollider2D>().enabled);
            Assert.Same(up, pad.transform.GetChild(0).GetComponent<Renderer>().material);
            Assert.Empty(Host.Exceptions);
        }

        // L9: a dead player does not flip the pad.
        [Fact]
        public void DeadPlayerDoesNotFlipThePad()
        {
            GameObject player = null, pad = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero).gameObject;
                pad = new GameObject("Shift");
                pad.AddComponent<BoxCollider2D>();
                new GameObject("Look").transform.parent = pad.transform;
                pad.AddComponent<ShiftScript>();
            });
            Host.Frame();
            // Set after the first frame, so the player starts alive and is dead only for the
            // landing.
            player.GetComponent<Player>().IsDead = true;

            Host.Collide(pad, player, Vector2.down);
            // g_gravityDown keeps the value it has in the freshly reset static state.
            Assert.True(Pub.g_gravityDown);
            Assert.Empty(Host.Exceptions);
        }
    }
}
