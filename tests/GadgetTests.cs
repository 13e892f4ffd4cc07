/*
 * Tests level gadgets built from plain objects: a grabbing hand, a key door, a fake UI that
 * vanishes, and a sprite animation with a copy. The static helpers make a tagged player with a 2D
 * collider and body, and movers that hold a fixed list of relative steps. Each test builds in
 * Host.Build, advances simulated time, fires triggers through the host and reads the results; most
 * end by checking that no script threw.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GadgetTests : GameTest
    {
        /// <summary>
        /// Tagged "Player" with a 2D collider and body, so triggers treat it as the player and its
        /// velocity can be set and read.
        /// </summary>
        static GameObject NewPlayer()
        {
            GameObject player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<Rigidbody2D>();
            return player;
        }

        static MoveObject NewMover(string name, params MoveAction[] moves)
        {
            MoveObject mover = new GameObject(name).AddComponent<MoveObject>();
            mover.auto = false;
            mover.loop = false;
            mover.arrayMove = moves;
            return mover;
        }

        /// <summary>
        /// Offsets are relative: the hand at y 5 with MoveBy(0, -5, 1) is at y 0 after 1 s, and
        /// MoveBy(4, 10, 1) then takes it to (4, 10).
        /// </summary>
        static MoveAction MoveBy(float x, float y, float time)
        {
            return new MoveAction { type = ActionType.Move, x = x, y = y, time = time };
        }

        // B13: the Take item sends the hand down and lets the player be dragged; the hand then grabs the player,
        // takes the dragging away and carries the player with it, held still.
        [Fact]
        public void TakeItemSendsTheHandThatPinsThePlayer()
        {
            GameObject player = null, item = null;
            MoveObject hand = null;
            Host.Build(() =>
            {
                new GameObject("AudioManager").AddComponent<AudioManager>();
                new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
                player = NewPlayer();
                item = new GameObject("ItemTake");
                item.AddComponent<BoxCollider2D>();
                item.AddComponent<Item>().type = ItemType.Take;
                hand = NewMover("EnemyTake", MoveBy(0f, -5f, 1f), MoveBy(4f, 10f, 1f));
                hand.transform.position = new Vector3(0f, 5f, 0f);
                hand.gameObject.AddComponent<BoxCollider2D>();
                hand.gameObject.AddComponent<TakeScript>();
            });
            // One frame first lets each script's start-up run before any trigger.
            Host.Frame();

            Host.Trigger(player, item);
            // Touching the item adds a DragObj whose cursor texture is named cursorTake.
            Assert.Equal("cursorTake", player.GetComponent<DragObj>().cursorTexture.name);
            Host.Run(1f);
            // Unity's == null is true for a destroyed object, so this checks that the item was
            // removed.
            Assert.True(item == null);
            Assert.Equal(0f, hand.transform.position.y, 1);

            Host.Trigger(hand.gameObject, player);
            Host.Frame();
            Assert.Null(player.GetComponent<DragObj>());
            // A velocity set while held must be cleared: 1 s later it is zero and the player sits
            // at the hand's end point (4, 10).
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, -4f);
            Host.Run(1f);
            Assert.Equal(hand.transform.position, player.transform.position);
            Assert.Equal(new Vector3(4f, 10f, 0f), player.transform.position);
            Assert.Equal(Vector2.zero, player.GetComponent<Rigidbody2D>().velocity);
            Assert.Empty(Host.Exceptions);
        }

        // B13: without the key the door stays shut and the key icon hidden; with it, entering frees the six blocks,
        // and a second later the icon goes, the door and the enemy's collider move away and the door lets the
        // player through.
        [Fact]
        public void KeyOpensTheDoorASecondAfterEntering()
        {
            GameObject player = null, opener = null, icon = null;
            MoveObject door = null, enemyCollider = null;
            Rigidbody[] blocks = null;
            Host.Build(() =>
            {
                new GameObject("AudioManager").AddComponent<AudioManager>();
                player = NewPlayer();
                icon = new GameObject("UIKey");
                new GameObject("Canvas").AddComponent<ShowUIKey>().UIKey = icon;
                door = NewMover("Door", MoveBy(0f, 5f, 1f));
                door.gameObject.AddComponent<BoxCollider2D>();
                enemyCollider = NewMover("EnemyCollider", MoveBy(-3f, 0f, 1f));
                blocks = Enumerable.Range(1, 6).Select(i => new GameObject("Block" + i).AddComponent<Rigidbody>()).ToArray();
                foreach (Rigidbody body in blocks) body.isKinematic = true;
                opener = new GameObject("Open");
                opener.AddComponent<BoxCollider2D>();
                OpenScript open = opener.AddComponent<OpenScript>();
                open.obj1 = blocks[0].gameObject;
                open.obj2 = blocks[1].gameObject;
                open.obj3 = blocks[2].gameObject;
                open.obj4 = blocks[3].gameObject;
                open.obj5 = blocks[4].gameObject;
                open.obj6 = blocks[5].gameObject;
                open.door = door.gameObject;
                open.enemyCollider = enemyCollider.gameObject;
                open.UIKey = icon;
            });
            Host.Frame();
            // Before any key, the first frame leaves the icon hidden.
            Assert.False(icon.activeSelf);
            Host.Trigger(player, opener);
            Host.Run(1.2f);
            // Without Pub.g_key, even 1.2 s after entering, the blocks stay kinematic and the
            // door's collider stays on.
            Assert.All(blocks, b => Assert.True(b.isKinematic));
            Assert.True(door.GetComponent<BoxCollider2D>().enabled);

            Pub.g_key = true;
            // Shown here so that the script hiding it can be observed.
            icon.SetActive(true);
            Host.Trigger(player, opener);
            // The blocks are freed at once, within the trigger call itself, unlike the door.
            Assert.All(blocks, b => Assert.False(b.isKinematic));
            Host.Run(0.9f);
            Assert.True(icon.activeSelf);
            Assert.True(door.GetComponent<BoxCollider2D>().enabled);
            // The icon is still up at 0.9 s and gone at 1.1 s, so the delay ends in between.
            Host.Run(0.2f);
            Assert.False(icon.activeSelf);
            Assert.False(door.GetComponent<BoxCollider2D>().enabled);
            Host.Run(1f);
            // Both movers start at the origin, so after their 1 s steps the door is at y 5 and the
            // enemy collider at x -3.
            Assert.Equal(5f, door.transform.position.y, 3);
            Assert.Equal(-3f, enemyCollider.transform.position.x, 3);
            Assert.Empty(Host.Exceptions);
        }

        // B13: the fake UI stays while the player walks behind it and goes when an enemy enters.
        [Fact]
        public void FakeUIGoesWhenAnEnemyEnters()
        {
            GameObject player = null, enemy = null, fake = null, zone = null;
            Host.Build(() =>
            {
                player = NewPlayer();
                enemy = new GameObject("Enemy") { tag = "Enemy" };
                enemy.AddComponent<BoxCollider2D>();
                fake = new GameObject("FalseUI");
                zone = new GameObject("FalseUIZone");
                zone.AddComponent<BoxCollider2D>();
                zone.AddComponent<FalseUIScript>().disapareUI = fake;
            });
            // The player's entry must leave the fake UI in place.
            Host.Trigger(player, zone);
            Host.Frame();
            Assert.True(fake != null);

            Host.Trigger(enemy, zone);
            Host.Frame();
            Assert.True(fake == null);
            // A second enemy entry, after the UI is destroyed, must not throw.
            Host.Trigger(enemy, zone);
            Assert.Empty(Host.Exceptions);
        }

        // P15: the sprite animation shows its sprites in turn at its interval and wraps; a sprite that copies it
        // follows; a new list restarts from its first sprite at the new interval.
        [Fact]
        public void AnimationCyclesItsSpritesAndACopyFollows()
        {
            // Sprites with no texture; only their identity matters, since Assert.Same compares
            // references.
            Sprite[] sprites = Enumerable.Range(0, 5).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToArray();
            AnimScript anim = null;
            SpriteRenderer look = null, copy = null;
            Host.Build(() =>
            {
                look = new GameObject("Look").AddComponent<SpriteRenderer>();
                anim = look.gameObject.AddComponent<AnimScript>();
                anim.animationSprites = new List<Sprite> { sprites[0], sprites[1], sprites[2] };
                anim.interval = 0.5f;
                copy = new GameObject("Shadow").AddComponent<SpriteRenderer>();
                copy.gameObject.AddComponent<SameSprite>().target = look;
            });
            // With a 0.5 s interval, 0.625 s is one change in, so sprite 1 shows.
            Host.Run(0.625f, 0.125f);
            Assert.Same(sprites[1], look.sprite);
            Host.Run(0.5f, 0.125f);
            Assert.Same(sprites[2], look.sprite);
            // At 1.125 s the look shows sprite 2 while the copy still shows sprite 1, so the copy
            // trails the look.
            Assert.Same(sprites[1], copy.sprite);
            Host.Run(0.5f, 0.125f);
            // At 1.625 s the third change wraps the three sprites back to sprite 0.
            Assert.Same(sprites[0], look.sprite);

            // The new list restarts from its first sprite: one 0.125 s frame shows sprite 3, and
            // the next, 0.25 s in at the new interval, shows sprite 4.
            anim.ResetAnim(new List<Sprite> { sprites[3], sprites[4] }, 0.25f);
            Host.Frame(0.125f);
            Assert.Same(sprites[3], look.sprite);
            Host.Frame(0.125f);
            Assert.Same(sprites[4], look.sprite);
        }
    }
}
