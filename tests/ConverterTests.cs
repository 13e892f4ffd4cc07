/*
 * Tests the level 1_15 converter block and the depth-plane collider switch on an enemy stage that
 * has a shaking ground, a player and a linked object with a 2D and a 3D child. Each test adds its
 * blocks after BuildLevel and before the first Host.Frame, then asserts that Host.Exceptions stays
 * empty.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ConverterTests : GameTest
    {
        /// <summary>
        /// Two named materials let the test check the converter's material swap by identity.
        /// </summary>
        readonly Material m2 = new Material { name = "m2" }, m3 = new Material { name = "m3" };
        Player player;
        GameObject linked;
        ShakeCamera shake;

        /// <summary>
        /// A block with a box collider and a first child holding a MeshRenderer, whose material the
        /// converter swaps.
        /// </summary>
        GameObject Block(string name)
        {
            GameObject block = new GameObject(name);
            block.AddComponent<BoxCollider2D>();
            new GameObject("Look").AddComponent<MeshRenderer>().transform.parent = block.transform;
            return block;
        }

        void BuildLevel()
        {
            Host.Build(() =>
            {
                EnemyStage.Build();
                shake = EnemyStage.Ground(0f, 40f).AddComponent<ShakeCamera>();
                // The shake starts off so that the bump turning it on can be seen.
                shake.enabled = false;
                player = EnemyStage.Player(new Vector3(2f, 0f, 0f));
                linked = new GameObject("Linked");
                // Child 0 is the 2D look and child 1 the 3D look; the tests read them by index.
                new GameObject("2D").transform.parent = linked.transform;
                new GameObject("3D").transform.parent = linked.transform;
            });
        }

        // E9: in level 1_15 a bump from below flips the world to 3D: the player is pushed back down, the ground
        // shakes, and the next frame shows the perspective camera, the block's 3D material and the linked objects'
        // 3D looks; a hit from above flips it back and pushes the player up.
        [Fact]
        public void BumpFromBelowSwitchesTo3DAndFromAboveBack()
        {
            BuildLevel();
            ConverterScript1_15 converter = Block("Converter").AddComponent<ConverterScript1_15>();
            converter.power = 300f;
            converter.m2 = m2;
            converter.m3 = m3;
            converter.convertObjects = new[] { linked };
            converter.shakeObject = shake.gameObject;
            Host.Frame();
            Assert.True(linked.transform.GetChild(0).gameObject.activeSelf);
            Assert.False(linked.transform.GetChild(1).gameObject.activeSelf);

            // The converter's pushes are checked by the sign of the player's y velocity only.
            Host.Collide(converter.gameObject, player.gameObject, Vector2.up);
            Assert.True(Pub.g_3d);
            Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < 0f);
            Assert.True(shake.enabled);
            Host.Frame();
            Assert.False(Camera.main.orthographic);
            Assert.Equal(m3, converter.transform.GetChild(0).GetComponent<Renderer>().material);
            Assert.False(linked.transform.GetChild(0).gameObject.activeSelf);
            Assert.True(linked.transform.GetChild(1).gameObject.activeSelf);

            // Velocity is zeroed first, so the positive y seen next comes from the second hit and
            // not from the first push.
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Host.Collide(converter.gameObject, player.gameObject, Vector2.down);
            Assert.False(Pub.g_3d);
            Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0f);
            Host.Frame();
            Assert.True(Camera.main.orthographic);
            Assert.Equal(m2, converter.transform.GetChild(0).GetComponent<Renderer>().material);
            Assert.True(linked.transform.GetChild(0).gameObject.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        // E9: in 3D the depth plane the player is on chooses which colliders are solid; in 2D all are.
        [Fact]
        public void DepthPlaneChoosesTheColliders()
        {
            BuildLevel();
            GameObject near = Block("Near"), far = Block("Far");
            // zero marks the near block as solid on the z 0 plane; the far block is the one solid
            // once the player moves to z 1.
            near.AddComponent<PlayerDimensionScript>().zero = true;
            far.AddComponent<PlayerDimensionScript>();
            Host.Frame();
            Assert.True(near.GetComponent<BoxCollider2D>().enabled && far.GetComponent<BoxCollider2D>().enabled);

            Pub.g_3d = true;
            Host.Frame();
            Assert.True(near.GetComponent<BoxCollider2D>().enabled);
            Assert.False(far.GetComponent<BoxCollider2D>().enabled);
            player.transform.position = new Vector3(2f, 0f, 1f);
            Host.Frame();
            Assert.False(near.GetComponent<BoxCollider2D>().enabled);
            Assert.True(far.GetComponent<BoxCollider2D>().enabled);
            Assert.Empty(Host.Exceptions);
        }
    }
}
