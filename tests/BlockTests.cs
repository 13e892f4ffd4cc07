/*
 * Tests the question-block components on a small level built by LevelScene: Treasure releasing
 * items and changing its look, VisibleActive and InvisibleShow for hidden blocks, and BoxReBounce
 * for bouncy blocks. Each test creates its objects inside Host.Build and steps one frame so the
 * new components can initialise. It then sends contacts through Host.Collide, giving the side the
 * player struck, and checks the resulting velocities, spawned clones, layers and renderers. Pushes
 * are compared against power times Host.Step, so the checks do not depend on a fixed step value.
 * Each test ends by asserting Host.Exceptions is empty, so an exception thrown during any frame
 * fails it.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BlockTests : GameTest
    {
        /// <summary>
        /// Builds a 1×1 sprite used only as a reference for Assert.Same, to check that the empty
        /// look was assigned; its pixels are never read.
        /// </summary>
        static Sprite Blank() { return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)); }

        // L5: each bump from below releases the next item at the block, bounces the block and its row, pushes the
        // player down with the item's power; the last one turns the block to its empty look.
        [Fact]
        public void BumpFromBelowReleasesItemsUntilTheBlockIsEmpty()
        {
            // These are declared outside the build lambda so that the objects created inside
            // Host.Build can be reached by the assertions that follow it.
            Player player = null;
            GameObject row = null, block = null;
            Sprite empty = Blank();
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(0f, -1.5f, 0f));
                GameObject coin = Host.Prefab("Prefabs/Coin", () => new GameObject("Coin"));
                row = new GameObject("Row");
                // The block sits at y 1 inside a row at the origin, so its local and world
                // positions match. The bounce checks below rely on this: they read localPosition
                // first and position afterwards.
                block = LevelScene.Box("Block", new Vector3(0f, 1f, 0f));
                block.transform.parent = row.transform;
                block.AddComponent<SpriteRenderer>();
                new GameObject("Shine").transform.parent = block.transform;
                Treasure treasure = block.AddComponent<Treasure>();
                // There are two items. The first bump releases the 300-power coin and the second
                // releases the 120-power one. A third bump finds the array used up.
                treasure.arrayPreUp = new[] { new TreasureInfo { prefeb = coin, power = 300 }, new TreasureInfo { prefeb = coin, power = 120 } };
                treasure.emptySprite = empty;
                // With moveUp at 0.5, the block starting at y 1 is expected between 1.5 and 1.7
                // after 0.1 s, and exactly at 1.5 after another 0.2 s.
                treasure.moveUp = 0.5f;
            });
            // One frame lets the newly built components initialise before any contact is sent.
            Host.Frame();
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();

            // Vector2.up marks a bump from below. The coin clone appears at once at the block's
            // position (0, 1, 0). The player is pushed down by -300 × Host.Step, and a single
            // "bumb" audio object is created.
            Host.Collide(block, player.gameObject, Vector2.up);
            Assert.Equal(new Vector3(0f, 1f, 0f), GameObject.Find("Coin(Clone)").transform.position);
            Assert.Equal(-300f * Host.Step, body.velocity.y, 3);
            Assert.Single(Host.Objects("Audio: bumb"));
            Host.Run(0.1f);
            Assert.InRange(block.transform.localPosition.y, 1.5f, 1.7f);
            Host.Run(0.2f);
            Assert.Equal(new Vector3(0f, 1.5f, 0f), block.transform.position);
            // After the bounce, the block's scale is back to one. The Shine child is still there
            // while an item remains; only the last item removes it.
            Assert.Equal(Vector3.one, block.transform.localScale);
            Assert.Equal(1, block.transform.childCount);

            // Velocity is reset so that the second push can be measured on its own: -120 ×
            // Host.Step, from the second item's power.
            body.velocity = Vector2.zero;
            Host.Collide(block, player.gameObject, Vector2.up);
            Host.Frame();
            Assert.Equal(2, Host.Objects("Coin(Clone)").Length);
            Assert.Equal(-120f * Host.Step, body.velocity.y, 3);
            // The last item switches the renderer to emptySprite and removes the Shine child,
            // leaving the block with no children.
            Assert.Same(empty, block.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(0, block.transform.childCount);

            body.velocity = Vector2.zero;
            // A third bump on the emptied block releases nothing and pushes nothing: there are
            // still two clones and the vertical velocity stays 0.
            Host.Collide(block, player.gameObject, Vector2.up);
            Assert.Equal(2, Host.Objects("Coin(Clone)").Length);
            Assert.Equal(0f, body.velocity.y);
            Assert.Empty(Host.Exceptions);
        }

        // L5: a hidden block ignores a landing on its empty side and appears on the first bump from below; what it
        // guards shows once its renderer is on. After a checkpoint a hidden block starts out shown and empty.
        [Fact]
        public void HiddenBlockAppearsOnItsFirstBump()
        {
            Player player = null;
            GameObject block = null, trap = null, saved = null;
            Sprite empty = Blank();
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(0f, -1.5f, 0f));
                // The block sits at the origin with the player 1.5 below it. The
                // PlatformEffector2D added here is expected to be gone once the block appears.
                block = LevelScene.Box("Hidden", Vector3.zero);
                block.AddComponent<SpriteRenderer>();
                block.AddComponent<PlatformEffector2D>();
                new GameObject("Shine").transform.parent = block.transform;
                Treasure treasure = block.AddComponent<Treasure>();
                treasure.invisible = true;
                treasure.arrayPreUp = new[] { new TreasureInfo() };
                trap = new GameObject("Trap");
                trap.SetActive(false);
                // VisibleActive holds the inactive trap. The trap is expected to turn on only in
                // the frame after the block's renderer is enabled.
                block.AddComponent<VisibleActive>().trigger = trap;
            });
            Host.Frame();
            // Until it is bumped, the block is on the Invisible layer, and both its renderer and
            // its Shine child are off.
            Assert.Equal(LayerMask.NameToLayer("Invisible"), block.layer);
            Assert.False(block.GetComponent<SpriteRenderer>().enabled);
            Assert.False(block.transform.GetChild(0).gameObject.activeSelf);

            // A contact from above (Vector2.down) changes nothing: the renderer and the trap both
            // stay off.
            Host.Collide(block, player.gameObject, Vector2.down);
            Host.Frame();
            Assert.False(block.GetComponent<SpriteRenderer>().enabled);
            Assert.False(trap.activeSelf);

            // The bump from below moves the block to the Default layer, removes the effector and
            // enables the renderer and the Shine child. The trap activates after the following
            // frame.
            Host.Collide(block, player.gameObject, Vector2.up);
            Host.Frame();
            Assert.Equal(LayerMask.NameToLayer("Default"), block.layer);
            Assert.Null(block.GetComponent<PlatformEffector2D>());
            Assert.True(block.GetComponent<SpriteRenderer>().enabled);
            Assert.True(block.transform.GetChild(0).gameObject.activeSelf);
            Assert.True(trap.activeSelf);

            // With Pub.g_save set before the second build, a hidden Treasure with InvisibleShow
            // starts already shown, using emptySprite, on the Default layer and without its
            // effector, without any bump.
            Pub.g_save = true;
            Host.Build(() =>
            {
                saved = LevelScene.Box("Saved", new Vector3(5f, 0f, 0f));
                saved.AddComponent<SpriteRenderer>();
                saved.AddComponent<PlatformEffector2D>();
                Treasure treasure = saved.AddComponent<Treasure>();
                treasure.invisible = true;
                treasure.emptySprite = empty;
                saved.AddComponent<InvisibleShow>();
            });
            Host.Frame();
            Assert.Equal(LayerMask.NameToLayer("Default"), saved.layer);
            Assert.True(saved.GetComponent<SpriteRenderer>().enabled);
            Assert.Same(empty, saved.GetComponent<SpriteRenderer>().sprite);
            Assert.Null(saved.GetComponent<PlatformEffector2D>());
            Assert.Empty(Host.Exceptions);
        }

        // L5: a bouncy block pushes the player away from the side it was hit on, once per contact; leaving it
        // frees the next push.
        [Fact]
        public void BouncyBlockPushesOncePerContact()
        {
            Player player = null;
            GameObject box = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(0f, -1.5f, 0f));
                box = LevelScene.Box("Bouncy", Vector3.zero);
                // Only the up side is configured, with power 600.
                BoxReBounce bounce = box.AddComponent<BoxReBounce>();
                bounce.up.allow = true;
                bounce.up.power = 600;
            });
            Host.Frame();
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();

            // A bump from below pushes the player down by -600 × Host.Step, locks the player and
            // creates one "bumb" sound.
            Host.Collide(box, player.gameObject, Vector2.up);
            Assert.Equal(-600f * Host.Step, body.velocity.y, 3);
            Assert.True(player.IsLock);
            Assert.Single(Host.Objects("Audio: bumb"));

            // While the first contact lasts, another contact from below and one from the left add
            // no further push.
            body.velocity = Vector2.zero;
            Host.Collide(box, player.gameObject, Vector2.up);
            Host.Collide(box, player.gameObject, Vector2.left);
            Assert.Equal(0f, body.velocity.y);

            // The "Exit" contact ends the contact and unlocks the player. After it, the next bump
            // pushes by the same -600 × Host.Step again.
            Host.Collide(box, player.gameObject, Vector2.up, "Exit");
            Assert.False(player.IsLock);
            Host.Collide(box, player.gameObject, Vector2.up);
            Assert.Equal(-600f * Host.Step, body.velocity.y, 3);
            Assert.Empty(Host.Exceptions);
        }
    }
}
