/*
 * Checks the conveyor belt parts on a level scene: a belt root holding the speed, a Parts child
 * with a roller and a scrolling sprite, and a trigger zone that moves what stays in it.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ConveyBeltTests : GameTest
    {
        // L12: a belt carries the player standing on it; its rollers turn by speed x 5 degrees a physics step and its
        // texture scrolls at its speed, both taken from the belt two levels up.
        [Fact]
        public void BeltCarriesThePlayerAndTurnsItsRollers()
        {
            GameObject player = null, zone = null, bar = null, flow = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(1f, 1f, 0f)).gameObject;
                GameObject belt = new GameObject("ConveyBelt");
                belt.AddComponent<ConveyBeltProp>().speed = 2f;
                GameObject parts = new GameObject("Parts");
                parts.transform.parent = belt.transform;
                bar = new GameObject("Bar");
                bar.transform.parent = parts.transform;
                bar.AddComponent<ConveyBeltBarRotate>();
                flow = new GameObject("Flow");
                flow.transform.parent = parts.transform;
                flow.AddComponent<SpriteRenderer>();
                flow.AddComponent<ConveyBeltFlow>();
                zone = new GameObject("LocConveyBelt");
                zone.transform.parent = belt.transform;
                zone.AddComponent<BoxCollider2D>();
                zone.AddComponent<ConveyBeltMove>();
            });
            Host.Frame(0.02f);

            // One Stay call moves the player 0.02 from x 1; switching the direction to Vertical
            // moves y by the same amount instead.
            Host.Trigger(zone, player, "Stay");
            Assert.Equal(1.02f, player.transform.position.x, 4);
            zone.GetComponent<ConveyBeltMove>().direction = Forward.Vertical;
            float y = player.transform.position.y;
            Host.Trigger(zone, player, "Stay");
            Assert.Equal(y + 0.02f, player.transform.position.y, 4);

            // After three 0.02 s frames the roller has turned 3 × 10 degrees backwards, which
            // eulerAngles reports as 330 because it wraps into 0..360, and the texture has moved 3
            // × 0.04, that is 2 × 0.02 per frame.
            Host.RunFrames(2, 0.02f);
            Assert.Equal(360f - 3 * 10f, bar.transform.eulerAngles.z, 2);
            Assert.Equal(3 * 0.04f, flow.GetComponent<Renderer>().material.mainTextureOffset.x, 4);
            Assert.Empty(Host.Exceptions);
        }
    }
}
