/*
 * Tests the punch components on a player from LevelScene. Each test builds a scene with the player
 * and a box carrying a punch component, runs one frame, and then fires a trigger or collision
 * between the two. After game time has passed, it checks the player's position, components and the
 * camera. The expected end position is always the start position plus the punch direction, with
 * the direction's x mirrored where the puncher decides so. An empty Host.Exceptions at the end
 * shows that nothing threw during the run.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PunchTests : GameTest
    {
        // L4: a punch strips the player's physics, stops the camera following and sends the player along its
        // direction over its time, with the punch sound.
        [Fact]
        public void PunchKnocksThePlayerAwayAndTheCameraStays()
        {
            Player player = null;
            GameObject fist = null, platform = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(2f, 1f, 0f));
                platform = LevelScene.Box("Platform", new Vector3(0f, -5f, 0f));
                // The player starts as a child of the platform, so the null parent asserted after
                // the trigger shows that the punch detaches it.
                player.transform.parent = platform.transform;
                fist = LevelScene.Box("Fist", new Vector3(3f, 1f, 0f));
                PunchFly punch = fist.AddComponent<PunchFly>();
                punch.direction = new Vector3(10f, 5f, 0f);
                punch.time = 1f;
            });
            // One frame runs before any contact, so the punch fires into a scene that has already
            // updated once.
            Host.Frame();

            Host.Trigger(player.gameObject, fist);
            Host.Frame();
            Assert.Null(player.transform.parent);
            Assert.False(player.GetComponent<BoxCollider2D>().enabled);
            Assert.False(player.GetComponent<PolygonCollider2D>().enabled);
            Assert.Null(player.GetComponent<Rigidbody2D>());
            Assert.Null(GameObject.Find("Camera").GetComponent<CameraScript>());
            Assert.Single(Host.Objects("Audio: punchFly"));

            Host.Run(1f);
            // Start (2,1,0) plus direction (10,5,0), once the 1 s punch time is over, gives
            // exactly (12,6,0).
            Assert.Equal(new Vector3(12f, 6f, 0f), player.transform.position);

            // A second trigger after the flight leaves the player at (12,6,0), so the punch acts
            // on the player only once.
            Host.Trigger(player.gameObject, fist);
            Host.Run(1f);
            Assert.Equal(new Vector3(12f, 6f, 0f), player.transform.position);
            Assert.Empty(Host.Exceptions);
        }

        // A punch that also launches others launches the player by contact once, by its direction.
        [Fact]
        public void PunchByContactLaunchesThePlayerOnce()
        {
            Player player = null;
            GameObject fist = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                fist = LevelScene.Box("Fist", Vector3.zero);
                PunchFly punch = fist.AddComponent<PunchFly>();
                punch.direction = new Vector3(4f, 0f, 0f);
                punch.allowPunchOther = true;
            });
            Host.Frame();

            // Two collisions arrive in a row, yet the player ends at (4,0,0), one direction's
            // worth and not (8,0,0).
            Host.Collide(player.gameObject, fist, Vector2.left);
            Host.Collide(player.gameObject, fist, Vector2.left);
            // punch.time is left unset here, and the test expects the full travel to be done
            // within 1 s.
            Host.Run(1f);
            Assert.Equal(new Vector3(4f, 0f, 0f), player.transform.position);
        }

        // L4: a slow punch runs the world at 2% for 0.039 s of game time, then at full speed again.
        [Fact]
        public void SlowPunchSlowsTimeBriefly()
        {
            Player player = null;
            GameObject fist = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                fist = LevelScene.Box("Fist", Vector3.zero);
                PunchFly punch = fist.AddComponent<PunchFly>();
                punch.direction = new Vector3(10f, 0f, 0f);
                punch.slow = true;
            });
            Host.Frame();

            Host.Trigger(player.gameObject, fist);
            // The scale drops to 0.02 at once, inside the trigger call, before any frame runs.
            Assert.Equal(0.02f, Time.timeScale);
            // 1.8 s at scale 0.02 is 0.036 s of game time, still under 0.039, so the world is
            // still slow.
            Host.Run(1.8f);
            Assert.Equal(0.02f, Time.timeScale);
            // Between 0.1 and 1 along x: the player has started along (10,0,0) but is still far
            // from its end.
            Assert.InRange(player.transform.position.x, 0.1f, 1f);
            // 0.2 s more brings game time to 0.04, past 0.039, so the scale is back to 1.
            Host.Run(0.2f);
            Assert.Equal(1f, Time.timeScale);
        }

        // L4: a moving puncher sends the player the way it moves; the house level's punch mirrors its direction
        // below y 5.
        [Fact]
        public void PunchDirectionFollowsThePunchersMove()
        {
            Player player = null;
            GameObject car = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                car = LevelScene.Box("Car", Vector3.zero);
                // The car moves left at (-3,0), so the direction (6,2,0) has its x flipped and the
                // player ends at (-6,2,0).
                car.AddComponent<Rigidbody2D>().velocity = new Vector2(-3f, 0f);
                car.AddComponent<PunchFlyDirection>().direction = new Vector3(6f, 2f, 0f);
            });
            Host.Frame();

            Host.Trigger(player.gameObject, car);
            Host.Run(1f);
            Assert.Equal(new Vector3(-6f, 2f, 0f), player.transform.position);
            Assert.Null(GameObject.Find("Camera").GetComponent<CameraScript>());

            // Reset clears the first scene, so the second Build starts with a fresh player and
            // camera.
            Host.Reset();
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                // The roof sits at y 4, under 5, so PunchFly1_16 mirrors x and the player again
                // ends at (-6,2,0).
                car = LevelScene.Box("Roof", new Vector3(0f, 4f, 0f));
                car.AddComponent<PunchFly1_16>().direction = new Vector3(6f, 2f, 0f);
            });
            Host.Frame();
            Host.Trigger(player.gameObject, car);
            Host.Run(1f);
            Assert.Equal(new Vector3(-6f, 2f, 0f), player.transform.position);
            Assert.Empty(Host.Exceptions);
        }
    }
}
