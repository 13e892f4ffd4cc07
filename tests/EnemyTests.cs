using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemyTests : GameTest
    {
        Player player;

        void BuildLevel(float playerX, float playerY = 0f)
        {
            EnemyStage.Dialogs();
            Host.Build(() =>
            {
                EnemyStage.Build();
                player = EnemyStage.Player(new Vector3(playerX, playerY, 0f));
                new GameObject("Camera").AddComponent<CameraScript>();
            });
        }

        // E11: a shooting enemy fires at the player within its range, on either side, aiming at the player with its
        // attack face on for 0.5 s; enemies with the player farther away, left or right, hold their fire.
        [Fact]
        public void EnemyFiresOnlyAtAPlayerWithinRange()
        {
            GameObject shot = Host.Prefab("Prefabs/EnemyShot", () =>
            {
                GameObject b = new GameObject("Shot");
                b.AddComponent<Rigidbody2D>();
                return b;
            });
            BuildLevel(10f);
            EnemyAttack near = null;
            Host.Build(() =>
            {
                foreach (float x in new[] { 2f, 13f, 18f })
                {
                    EnemyAttack gun = new GameObject("Gun").AddComponent<EnemyAttack>();
                    gun.transform.position = new Vector3(x, 4f, 0f);
                    gun.profebAttack = shot;
                    gun.bulletSpeed = 2f;
                    gun.originalFace = new GameObject("Face");
                    gun.attackFace = new GameObject("AttackFace");
                    if (x == 13f) near = gun;
                }
            });

            Host.Frame();
            GameObject bullet = Assert.Single(Host.Objects("Shot(Clone)"));
            Assert.Equal(new Vector3(13f, 4f, 0f), bullet.transform.position);
            Assert.Equal(new Vector2(-1.2f, -1.6f), bullet.GetComponent<Rigidbody2D>().velocity);
            Assert.True(near.attackFace.activeSelf);
            Assert.False(near.originalFace.activeSelf);
            Host.Run(0.5f);
            Assert.False(near.attackFace.activeSelf);
            Assert.True(near.originalFace.activeSelf);
            Assert.Single(Host.Objects("Shot(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        // E12: entering the crusher's area starts its machinery; the stone tracks the player, its collider on once
        // it comes out of the depth; touching it pins the player to it and carries them off; past z 275 the player
        // disappears behind the scene and dies, the effect plays, and the defeat dialog opens 2 s later.
        [Fact]
        public void StoneCrusherCarriesThePlayerIntoTheDepth()
        {
            BuildLevel(10f);
            EnemeyStoneStart area = null;
            EnemyStoneScript crusher = null;
            Host.Build(() =>
            {
                MoveObject rig = new GameObject("StoneRig").AddComponent<MoveObject>();
                rig.auto = rig.loop = false;
                rig.arrayMove = new[] { new MoveAction { time = 1f, z = 6f } };
                crusher = new GameObject("EnemyStone").AddComponent<EnemyStoneScript>();
                crusher.transform.parent = rig.transform;
                crusher.transform.localPosition = new Vector3(0f, 0f, -5f);
                crusher.gameObject.AddComponent<BoxCollider2D>().enabled = false;
                MoveObject sink = crusher.gameObject.AddComponent<MoveObject>();
                sink.auto = sink.loop = false;
                sink.arrayMove = new[] { new MoveAction { time = 3f, z = 300f } };
                crusher.stone = crusher.gameObject;
                crusher.effect = new GameObject("Effect");
                crusher.effect.AddComponent<Animator>();
                crusher.effect.SetActive(false);
                area = new GameObject("Area").AddComponent<EnemeyStoneStart>();
                area.gameObject.AddComponent<BoxCollider2D>();
                area.actionObjs = new[] { rig.gameObject };
            });
            Host.Frame();
            Assert.Equal(new Vector3(10f, 0f, -5f), crusher.transform.position);

            Host.Trigger(area.gameObject, player.gameObject);
            player.transform.position = new Vector3(12f, 1f, 0f);
            Host.Run(0.5f);
            Assert.Equal(new Vector3(12f, 1f, -2f), crusher.transform.position);
            Assert.False(crusher.GetComponent<BoxCollider2D>().enabled);
            Host.Run(0.6f);
            Assert.True(crusher.GetComponent<BoxCollider2D>().enabled);

            Host.Trigger(crusher.gameObject, player.gameObject);
            player.transform.position = new Vector3(15f, 2f, 0f);
            Host.Run(1f);
            Assert.Equal(new Vector2(12f, 1f), (Vector2)player.transform.position);
            Assert.InRange(player.transform.position.z, crusher.transform.position.z - 2f, crusher.transform.position.z);
            Assert.True(player.transform.position.z > 50f);
            Assert.False(player.IsDead);
            Host.Run(2.1f);
            Assert.True(player.IsDead);
            Assert.Equal(-100, player.transform.Find("Sprite").GetComponent<SpriteRenderer>().sortingOrder);
            Assert.True(crusher.effect.activeSelf);
            Host.Run(1.5f);
            Assert.Null(EnemyStage.Dialog("DefeatDialog"));
            Host.Run(0.6f);
            Assert.NotNull(EnemyStage.Dialog("DefeatDialog"));
            Assert.Empty(Host.Exceptions);
        }
    }
}
