/*
 * Drives the camera and gravity-pad scripts frame by frame through Host, then checks the world
 * positions and global gravity state they leave. Each test builds its objects, moves the player or
 * collides two objects, advances time with Frame, RunFrames or Run, and asserts exact vectors. A
 * change to a script's limits, speeds or timings therefore shows up here as a changed number.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraTests : GameTest
    {
        // E1: the follow camera keeps to the limits a level's follower sets: past x 14 of level 1_2 it never goes
        // back left, and its floor and ceiling follow the player's band.
        [Fact]
        public void CameraFollowsThePlayerWithinTheLevelsLimits()
        {
            GameObject player = null;
            CameraScript follow = null;
            Host.Build(() =>
            {
                player = new GameObject("Player");
                GameObject camera = new GameObject("Camera");
                camera.transform.position = new Vector3(0f, 0f, -10f);
                follow = camera.AddComponent<CameraScript>();
                // The positions below are expected exactly after two frames with m_MoveSpeed at 0,
                // so changing how this field is read changes every assertion in this test.
                follow.m_MoveSpeed = 0f;
                camera.AddComponent<CameraFollow1_2>().player = player;
            });

            player.transform.position = new Vector3(20f, 1f, 0f);
            Host.RunFrames(2);
            // The player is at y 1 but the camera holds y 3.49, the floor of the player's band at
            // this point of level 1_2.
            Assert.Equal(new Vector3(20f, 3.49f, -10f), follow.transform.position);

            player.transform.position = new Vector3(10f, 1f, 0f);
            Host.RunFrames(2);
            // With the player moved back to x 10, the camera stays at x 20: once it is past x 14
            // it does not move back left.
            Assert.Equal(new Vector3(20f, 3.49f, -10f), follow.transform.position);

            player.transform.position = new Vector3(60f, 9f, 0f);
            Host.RunFrames(2);
            // At x 60 the camera follows x, but it stops at y 8 although the player is at y 9, the
            // ceiling of this band.
            Assert.Equal(new Vector3(60f, 8f, -10f), follow.transform.position);
        }

        // E1: disabled, the camera is left where something else puts it; enabled again, it follows on from there.
        [Fact]
        public void DisabledCameraResumesFromWhereItWasMoved()
        {
            GameObject player = new GameObject("Player");
            CameraScript follow = new GameObject("Camera").AddComponent<CameraScript>();
            // m_MinWidth is set to -100 so that neither the hand-placed x -4 nor the path toward
            // the player at x 10 meets a left limit.
            follow.m_MinWidth = -100f;
            player.transform.position = new Vector3(10f, 0f, 0f);

            follow.enabled = false;
            follow.transform.position = new Vector3(-4f, 0f, 0f);
            // A full second passes with the script disabled, and x stays at the -4 set by hand.
            Host.Run(1f);
            Assert.Equal(-4f, follow.transform.position.x);

            follow.enabled = true;
            Host.Frame(0.1f);
            // One 0.1 s frame closes half of the 14-unit gap from -4 to the player at 10, giving x
            // 3 to three decimals. The camera therefore resumes from the position it was moved to.
            Assert.Equal(-4f + 14f * 0.5f, follow.transform.position.x, 3);
        }

        // L: a gravity pad hit from above flips gravity and shakes its shake object once, which then stands still
        // where it was and can be shaken again.
        [Fact]
        public void GravityPadShakesTheGroundAndFlipsGravity()
        {
            GameObject pad = null, enemy = null;
            ShakeCamera shake = null;
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                new GameObject("AudioManager").AddComponent<AudioManager>();
                shake = new GameObject("Ground").AddComponent<ShakeCamera>();
                shake.transform.position = new Vector3(3f, -2f, 0f);
                // The shake object starts disabled, and the pad's hit is what enables it.
                shake.enabled = false;
                pad = new GameObject("Shift");
                pad.AddComponent<BoxCollider2D>();
                new GameObject("Look").transform.parent = pad.transform;
                pad.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
                pad.AddComponent<ShiftScript>().shakeObject = shake.gameObject;
                enemy = new GameObject("Enemy") { tag = "Enemy" };
                enemy.AddComponent<BoxCollider2D>();
                enemy.AddComponent<Rigidbody2D>();
            });
            Host.Frame();

            // The contact normal points up, a hit from above: g_gravityDown turns false, gravity
            // becomes (0, 9.81) and the enemy's vertical velocity turns negative.
            Host.Collide(pad, enemy, Vector2.up);
            Assert.False(Pub.g_gravityDown);
            Assert.Equal(new Vector2(0f, 9.81f), Physics2D.gravity);
            Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.y < 0f);
            Assert.True(shake.enabled);

            Host.Frame(0.1f);
            Assert.NotEqual(new Vector3(3f, -2f, 0f), shake.transform.position);
            // After 0.7 s in all, the shake has ended: the script is disabled again and the object
            // is back at exactly (3, -2, 0).
            Host.Run(0.6f);
            Assert.False(shake.enabled);
            Assert.Equal(new Vector3(3f, -2f, 0f), shake.transform.position);

            // A second hit from above flips gravity back down and enables the shake again, so the
            // pad toggles gravity rather than setting one direction.
            Host.Collide(pad, enemy, Vector2.up);
            Assert.True(Pub.g_gravityDown);
            Assert.True(shake.enabled);
            Assert.Empty(Host.Exceptions);
        }
    }
}
