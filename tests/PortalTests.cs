/*
 * Sets up a portal with an exit and a hidden clone, a black hole and its core, and a teleport,
 * then moves the player through their triggers by hand. The clone takes the player's x offset from
 * the portal at the origin, mirrored across the exit, and adds the player's y to the exit's. With
 * the exit at (10,3), a player at (-0.5,1) puts the clone at (10 + 0.5, 3 + 1) = (10.5,4).
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PortalTests : GameTest
    {
        // L11: a portal shows the player's mirrored clone at its exit and, once the player is past its middle, swaps
        // the two with the exit sound; a black hole pulls the player toward its x.
        [Fact]
        public void PortalSwapsThePlayerWithItsCloneAndTheBlackHolePulls()
        {
            GameObject player = null, portal = null, clone = null, hole = null;
            Portal door = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(-0.5f, 1f, 0f)).gameObject;
                portal = new GameObject("Portal");
                portal.AddComponent<BoxCollider2D>();
                door = portal.AddComponent<Portal>();
                door.exit = new GameObject("Exit");
                door.exit.transform.position = new Vector3(10f, 3f, 0f);
                clone = new GameObject("Clone");
                new GameObject("Sprite").transform.parent = clone.transform;
                clone.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
                clone.SetActive(false);
                door.clone = clone;
                door.audioEnter = portal.AddComponent<AudioSource>();
                door.audioEnter.clip = new AudioClip(1f);
                door.audioExit = door.exit.AddComponent<AudioSource>();
                door.audioExit.clip = new AudioClip(1f);
                hole = new GameObject("BlackHole");
                hole.AddComponent<BoxCollider2D>();
                hole.AddComponent<BlackHole>();
                hole.transform.position = new Vector3(15f, 3f, 0f);
            });
            Host.Frame();

            // Entering shows the clone and plays the enter sound.
            Host.Trigger(portal, player);
            Assert.True(clone.activeSelf);
            Assert.True(door.audioEnter.isPlaying);
            Host.Trigger(portal, player, "Stay");
            Assert.Equal(new Vector3(10.5f, 4f, 0f), clone.transform.position);
            // The player itself is not moved while it is still left of the portal's middle.
            Assert.Equal(new Vector3(-0.5f, 1f, 0f), player.transform.position);

            // At x 0.3 the player is past the portal's middle at x 0, so Stay swaps the two. The
            // player goes to (10 - 0.3, 3 + 1) = (9.7,4), and the clone takes the player's old
            // place, (0.3,1).
            player.transform.position = new Vector3(0.3f, 1f, 0f);
            Host.Trigger(portal, player, "Stay");
            Assert.Equal(new Vector3(9.7f, 4f, 0f), player.transform.position);
            Assert.Equal(new Vector3(0.3f, 1f, 0f), clone.transform.position);
            Assert.True(door.audioExit.isPlaying);

            // Leaving hides the clone again.
            Host.Trigger(portal, player, "Exit");
            Assert.False(clone.activeSelf);

            // Over a 0.02 s frame, the hole at x 15 draws the player from 9.7 to 9.72.
            Host.Frame(0.02f);
            Host.Trigger(hole, player, "Stay");
            Assert.Equal(9.72f, player.transform.position.x, 4);
            Assert.Empty(Host.Exceptions);
        }

        // L11: the black hole's core swallows the player, shrinking it away, once it has been there 1.9 s; a teleport
        // moves the player at once.
        [Fact]
        public void CoreSwallowsThePlayerAfterItsDelay()
        {
            GameObject player = null, core = null, teleport = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero).gameObject;
                core = new GameObject("Core");
                core.AddComponent<BoxCollider2D>();
                core.AddComponent<BlackHolePlayer>();
                teleport = new GameObject("Teleport");
                teleport.AddComponent<BoxCollider2D>();
                teleport.AddComponent<Teleport>().target = new GameObject("Target");
                teleport.GetComponent<Teleport>().target.transform.position = new Vector3(4f, 2f, 0f);
            });

            // The teleport puts the player on its target at once, with no time run.
            Host.Trigger(teleport, player);
            Assert.Equal(new Vector3(4f, 2f, 0f), player.transform.position);

            Host.Run(1f);
            Host.Trigger(core, player);
            // The core is touched 1 s after the build, and at 1.5 s the player is still active.
            Host.Run(0.5f);
            Assert.True(player.activeSelf);

            Host.Run(0.5f);
            Host.Trigger(core, player);
            // The core is touched again at 2 s, and by 2.3 s the player's scale is zero and it is
            // inactive. The two checks fall on either side of 1.9 s, counted from the build.
            Host.Run(0.3f);
            Assert.Equal(Vector3.zero, player.transform.localScale);
            Assert.False(player.activeSelf);
        }
    }
}
