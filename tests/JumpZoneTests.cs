using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class JumpZoneTests : GameTest
    {
        GameObject player;

        // The player standing on a ground box (layer Default, which it counts as ground).
        void BuildLevel(Vector3 playerAt)
        {
            player = LevelScene.Build(playerAt).gameObject;
            GameObject ground = new GameObject("Ground");
            ground.transform.position = playerAt + new Vector3(0f, -0.5f, 0f);
            ground.AddComponent<BoxCollider2D>();
        }

        static GameObject Zone(string name, Vector3 at, Vector2 size)
        {
            GameObject zone = new GameObject(name);
            zone.transform.position = at;
            zone.AddComponent<BoxCollider2D>().size = size;
            return zone;
        }

        // L14: while the "no jump" sign stands in its zone (where a checkpoint restart puts it back) the player cannot
        // jump and hears the error sound; moved out, jumping works again. A key zone swaps the jump key while the
        // player is inside and shows its tip.
        [Fact]
        public void NoJumpZoneAndSwappedJumpKey()
        {
            GameObject no = null, keyZone = null, tip = null;
            Pub.g_save = true;
            Pub.g_lastNoLoc = new Vector3(1f, 0f, 0f);
            Host.Build(() =>
            {
                BuildLevel(Vector3.zero);
                no = new GameObject("no");
                no.transform.parent = Zone("NoJumpZone", Vector3.zero, new Vector2(4f, 4f)).transform;
                no.transform.localPosition = new Vector3(10f, 0f, 0f);
                no.AddComponent<JumpNoScript>().player = player;
                new GameObject("Restart").AddComponent<JumpNoRestartScript>().no = no;
                keyZone = Zone("KeyZone", Vector3.zero, Vector2.one);
                tip = new GameObject("Tip");
                JumpKeyCode key = keyZone.AddComponent<JumpKeyCode>();
                key.jumpSwith = KeyCode.W;
                key.tip = tip;
            });
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            Host.RunFrames(2);
            Assert.Equal(new Vector3(1f, 0f, 0f), no.transform.localPosition);
            Assert.False(player.GetComponent<Player>().CanJump);
            Assert.False(tip.activeSelf);

            Host.Tap(KeyCode.Space);
            Assert.Equal(0f, body.velocity.y);
            Assert.NotEmpty(Host.Objects("Audio: error"));

            no.transform.localPosition = new Vector3(10f, 0f, 0f);
            Host.Trigger(keyZone, player);
            Assert.True(tip.activeSelf);
            Host.Frame();
            Host.Tap(KeyCode.Space);
            Assert.Equal(0f, body.velocity.y);
            Host.Tap(KeyCode.W);
            Assert.True(body.velocity.y > 0f);
            Assert.NotEmpty(Host.Objects("Audio: jump"));

            Host.Trigger(keyZone, player, "Exit");
            Assert.False(tip.activeSelf);
            Assert.Equal(KeyCode.Space, player.GetComponent<Player>().jump);
            Assert.Empty(Host.Exceptions);
        }

        // L14: of the one-jump boxes only the one over the player's x span works; inside it the player cannot jump
        // and stands on its box collider, outside it gets its jump and its edge collider back.
        [Fact]
        public void OneJumpBoxWorksOnlyOverItsSpan()
        {
            BoxAndJump near = null, far = null;
            Host.Build(() =>
            {
                BuildLevel(new Vector3(2f, 0f, 0f));
                near = Zone("Box1", new Vector3(2f, 0f, 0f), new Vector2(2f, 2f)).AddComponent<BoxAndJump>();
                far = Zone("Box2", new Vector3(20f, 0f, 0f), new Vector2(2f, 2f)).AddComponent<BoxAndJump>();
                near.continues = true;
                BoxAndJumpOne one = new GameObject("Boxes").AddComponent<BoxAndJumpOne>();
                one.list = new System.Collections.Generic.List<BoxAndJumpInfo>
                {
                    new BoxAndJumpInfo { bj = near, l = 0f, r = 4f },
                    new BoxAndJumpInfo { bj = far, l = 18f, r = 22f },
                };
            });
            Host.RunFrames(2);
            Assert.True(near.enabled);
            Assert.False(far.enabled);
            Assert.False(player.GetComponent<Player>().CanJump);
            Assert.True(player.GetComponent<BoxCollider2D>().enabled);
            Assert.False(player.GetComponent<PolygonCollider2D>().enabled);
            Assert.Equal(CollisionDetectionMode2D.Continuous, player.GetComponent<Rigidbody2D>().collisionDetectionMode);

            player.transform.position = new Vector3(5f, 0f, 0f);
            Host.RunFrames(2);
            Assert.False(near.enabled);
            Assert.True(player.GetComponent<Player>().CanJump);
            Assert.False(player.GetComponent<BoxCollider2D>().enabled);
            Assert.True(player.GetComponent<PolygonCollider2D>().enabled);
            Assert.Equal(CollisionDetectionMode2D.Discrete, player.GetComponent<Rigidbody2D>().collisionDetectionMode);
        }

        // L14: past x 241 the "no fire" sign stops the player's gun while it stands in its zone.
        [Fact]
        public void NoFireZoneStopsTheGunPastItsLine()
        {
            GameObject no = null;
            PlayerAutoAttack gun = null;
            Host.Build(() =>
            {
                BuildLevel(new Vector3(200f, 0f, 0f));
                gun = player.AddComponent<PlayerAutoAttack>();
                gun.attackInterval = 100f;
                no = new GameObject("noFire");
                no.transform.parent = Zone("NoFireZone", Vector3.zero, new Vector2(4f, 4f)).transform;
                no.AddComponent<FireNoScript>();
            });
            Host.Frame();
            Assert.True(gun.allowAttack);

            player.transform.position = new Vector3(250f, 0f, 0f);
            Host.Frame();
            Assert.False(gun.allowAttack);

            no.transform.localPosition = new Vector3(10f, 0f, 0f);
            Host.Frame();
            Assert.True(gun.allowAttack);
        }
    }
}
