using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WeaponTests : GameTest
    {
        Player player;

        void BuildLevel(BulletPower power)
        {
            Host.Prefab("Prefabs/PistalBullet", () =>
            {
                GameObject b = new GameObject("PistalBullet");
                b.AddComponent<BoxCollider2D>();
                b.AddComponent<Rigidbody2D>();
                b.AddComponent<NormalBullet>().power = power;
                return b;
            });
            Host.Prefab("Prefabs/Effect/ImageBoom", () => new GameObject("ImageBoom"));
            Host.Prefab("Prefabs/Effect/ImageCrash", () => new GameObject("ImageCrash"));
            Host.Build(() =>
            {
                EnemyStage.Build();
                player = EnemyStage.Player(new Vector3(3f, 1f, 0f));
                player.gameObject.AddComponent<PlayerAutoAttack>().enabled = false;
            });
        }

        static GameObject Thing(string name, string tag, Vector3 position)
        {
            GameObject go = new GameObject(name) { tag = tag };
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<SpriteRenderer>();
            go.transform.position = position;
            return go;
        }

        GameObject Fire()
        {
            GameObject bullet = Object.Instantiate(Resources.Load<GameObject>("Prefabs/PistalBullet"));
            bullet.GetComponent<NormalBullet>().isPlayers = true;
            Host.Frame();
            return bullet;
        }

        // E5: the pistol picked up makes the gun fire a bullet each interval, half a unit ahead, flying at the gun's
        // speed on the player's side; a Normal bullet destroys the enemy it meets and itself.
        [Fact]
        public void PistolFiresEachIntervalAndItsBulletsDestroyEnemies()
        {
            BuildLevel(BulletPower.Normal);
            Item pistol = new GameObject("Item").AddComponent<Item>();
            pistol.type = ItemType.Pistal;
            pistol.Trig();

            Host.Frame(0.5f);
            Assert.Null(GameObject.Find("PistalBullet(Clone)"));
            Host.Frame(0.5f);
            GameObject bullet = GameObject.Find("PistalBullet(Clone)");
            Assert.Equal(new Vector3(3.5f, 1f, 0f), bullet.transform.position);
            Assert.Equal(new Vector2(10f, 0f), bullet.GetComponent<Rigidbody2D>().velocity);
            Host.Frame();
            Assert.Equal(Pub.STRING_TAG_DEFAULT, bullet.tag);
            Assert.Single(Host.Objects("PistalBullet(Clone)"));

            GameObject enemy = Thing("Enemy", Pub.STRING_TAG_ENEMY, new Vector3(5f, 1f, 0f));
            Host.Trigger(bullet, enemy);
            Host.Frame();
            Assert.True(bullet == null && enemy == null);
            Assert.Empty(Host.Exceptions);
        }

        // E5: what a player's bullet passes, destroys or stops on follows its power.
        [Fact]
        public void BulletPowerDecidesWhatItPassesDestroysOrStopsOn()
        {
            BuildLevel(BulletPower.None);
            GameObject wall = Thing("Wall", Pub.STRING_TAG_GROUND, new Vector3(8f, 1f, 0f));
            GameObject trigger = Thing("Trigger", Pub.STRING_TAG_LOC_TRIGGER, new Vector3(6f, 1f, 0f));
            GameObject small = Thing("Small", Pub.STRING_TAG_ENEMY, new Vector3(6f, 1f, 0f));
            GameObject big = Thing("Big", Pub.STRING_TAG_ENEMY, new Vector3(6f, 1f, 0f));
            big.transform.localScale = new Vector3(3f, 3f, 1f);
            GameObject box = Thing("Box", Pub.STRING_TAG_DEFAULT, new Vector3(6f, 1f, 0f));

            // None: passes triggers, destroys nothing, stops on anything else.
            GameObject none = Fire();
            Host.Trigger(none, trigger);
            Host.Frame();
            Assert.True(none);
            Host.Trigger(none, small);
            Host.Frame();
            Assert.True(none == null && small);

            // Light: a big enemy only absorbs it; a small one is destroyed with a crash effect.
            GameObject light = Fire();
            light.GetComponent<NormalBullet>().power = BulletPower.Light;
            Host.Trigger(light, small);
            Host.Frame();
            Assert.True(light == null && small == null);
            Assert.NotEmpty(Host.Objects("ImageCrash(Clone)"));
            light = Fire();
            light.GetComponent<NormalBullet>().power = BulletPower.Light;
            Host.Trigger(light, big);
            Host.Frame();
            Assert.True(light == null && big);

            // Heavy: blows up any prop, with the boom under CanvasEffect, and stops on the ground.
            GameObject heavy = Fire();
            heavy.GetComponent<NormalBullet>().power = BulletPower.Heavy;
            Host.Trigger(heavy, box);
            Host.Frame();
            Assert.True(heavy == null && box == null);
            Assert.NotNull(GameObject.Find("CanvasEffect/ImageBoom(Clone)"));
            heavy = Fire();
            heavy.GetComponent<NormalBullet>().power = BulletPower.Heavy;
            Host.Trigger(heavy, wall);
            Host.Frame();
            Assert.True(heavy == null && wall);
            Assert.Empty(Host.Exceptions);
        }

        // P14: the "did you use the weapon?" sign answers "yes" when the player's gun is off as the player reaches
        // it, and then removes itself so the answer stays.
        [Fact]
        public void WeaponSignAnswersWhetherTheGunWasUsed()
        {
            BuildLevel(BulletPower.None);
            WhichQuestioScript sign = null;
            Host.Build(() =>
            {
                sign = new GameObject("Sign").AddComponent<WhichQuestioScript>();
                sign.gameObject.AddComponent<BoxCollider2D>();
                sign.yes = new GameObject("Yes");
                sign.no = new GameObject("No");
                sign.yes.SetActive(false);
            });
            Host.Frame();

            Host.Trigger(sign.gameObject, player.gameObject);
            Host.Frame();
            Assert.True(sign.yes.activeSelf);
            Assert.False(sign.no.activeSelf);
            Assert.True(sign == null);
            Assert.Empty(Host.Exceptions);
        }
    }
}
