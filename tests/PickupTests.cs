/*
 * Places pickups by a player built with LevelScene and fires the player's trigger against each
 * one. It then checks the effects on the save record, on other scene objects and on the player.
 * Pickup names each box after its ItemType, which is how Take and GameObject.Find reach it again.
 * It also gives each pickup the get_item sound name. Some effects are checked at once and others
 * only after Host.Run lets time pass.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PickupTests : GameTest
    {
        static GameObject Pickup(ItemType type, float x)
        {
            GameObject item = LevelScene.Box(type.ToString(), new Vector3(x, 0f, 0f));
            Item it = item.AddComponent<Item>();
            it.type = type;
            it.audioGet = "get_item";
            return item;
        }

        // L7: a special pickup marks its index in the save record, pops up the count so far and goes away, with
        // the pickup sound.
        [Fact]
        public void SpecialPickupIsSavedAndCounted()
        {
            Player player = null;
            GameObject star = null;
            // This chooses slot 1, whose save string has 0,0,0 as its third |-separated field.
            Pub.g_dataIndex = 1;
            PlayerPrefs.SetString("data_save_1", "1|0|0,0,0|0|0|0");
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                Host.Prefab("Prefabs/UI/Special", () =>
                {
                    GameObject root = new GameObject("Special");
                    new GameObject("Text").AddComponent<Text>().transform.parent = root.transform;
                    return root;
                });
                star = Pickup(ItemType.Special, 3f);
                // Index 1 is the second place of that field, so taking the star turns 0,0,0 into
                // 0,1,0.
                star.AddComponent<SpecialScript>().Index = 1;
            });
            Host.Frame();

            Host.Trigger(player.gameObject, star);
            Assert.Equal("0,1,0", PlayerPrefs.GetString("data_save_1").Split('|')[2]);
            // The popup is a clone of the Special prefab registered with Host.Prefab, placed under
            // Canvas. Its Text shows the count so far, here 1.
            GameObject popup = GameObject.Find("Canvas/Special(Clone)");
            Assert.Equal("x 1", popup.transform.Find("Text").GetComponent<Text>().text);
            Assert.Single(Host.Objects("Audio: get_item"));
            // The star is gone after 0.05 s; the popup is gone within the following 2.5 s.
            Host.Run(0.05f);
            Assert.False(star);
            Host.Run(2.5f);
            Assert.False(popup);
            Assert.Empty(Host.Exceptions);
        }

        // L7: the other pickups each do their own thing: the belt speeds up, gravity turns the room and drops its
        // floor, the spikes fall, power doubles the player, a bomb kills, and a pistol arms the gun.
        [Fact]
        public void EachPickupAppliesItsEffect()
        {
            Player player = null;
            GameObject belt = null, rotate = null, floor = null, wall = null, spikes = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                // The gun starts disabled, so only the pistol pickup can switch it on.
                player.gameObject.AddComponent<PlayerAutoAttack>().enabled = false;
                belt = new GameObject("ConveyBeltOff");
                belt.AddComponent<ConveyBeltProp>();
                new GameObject("LocConveyBelt").AddComponent<ConveyBeltMove>().transform.parent = belt.transform;
                rotate = LevelScene.Mover("Room", false, new MoveAction { type = ActionType.Rotate, time = 1f, z = 180f }).gameObject;
                floor = new GameObject("Floor");
                // ReserveScript is given the rotating room and the floor, and goes on the Global
                // object that LevelScene.Build leaves in the scene.
                ReserveScript reserve = GameObject.Find("Global").AddComponent<ReserveScript>();
                reserve.rotate = rotate;
                reserve.plantform = floor;
                wall = new GameObject("Wall3dStep1");
                wall.AddComponent<Wall>().isStepped = true;
                spikes = new GameObject("PlantSpikeDown");
                foreach (ItemType type in new[] { ItemType.Pistal, ItemType.Off, ItemType.Gravity, ItemType.Spike, ItemType.Power, ItemType.Bomb })
                    Pickup(type, 2f + (int)type);
            });
            Host.Frame();
            GameObject Take(ItemType type)
            {
                GameObject item = GameObject.Find(type.ToString());
                Host.Trigger(player.gameObject, item);
                return item;
            }

            Take(ItemType.Off);
            // The belt and its LocConveyBelt child both take the new speed of 3.7.
            Assert.Equal(3.7f, belt.GetComponent<ConveyBeltProp>().speed);
            Assert.Equal(3.7f, belt.transform.Find("LocConveyBelt").GetComponent<ConveyBeltMove>().speed);

            Take(ItemType.Gravity);
            Take(ItemType.Spike);
            Take(ItemType.Power);
            // These checks run right after the three pickups, before any time passes. The player
            // is disabled at once and is enabled again within 1.5 s.
            Assert.False(floor.activeSelf);
            Assert.False(wall.GetComponent<Wall>().isStepped);
            Assert.True(wall.GetComponent<Wall>().isJump);
            Assert.False(player.enabled);
            Host.Run(1.5f);
            // The 1.5 s covers the room's 1 s turn to 180 and the spikes' fall to y -17. By then
            // PlayerPower has been added and the player's x scale has doubled.
            Assert.Equal(180f, rotate.transform.eulerAngles.z, 2);
            Assert.Equal(-17f, spikes.transform.position.y, 3);
            Assert.NotNull(player.GetComponent<PlayerPower>());
            Assert.True(player.enabled);
            Assert.Equal(2f, player.transform.localScale.x);

            Take(ItemType.Bomb);
            Assert.True(player.IsDead);
            // The pistol is taken after the bomb kill and still arms the gun, with a 0.9 s
            // interval.
            Take(ItemType.Pistal);
            Assert.True(player.GetComponent<PlayerAutoAttack>().enabled);
            Assert.Equal(0.9f, player.GetComponent<PlayerAutoAttack>().attackInterval);
            Assert.Empty(Host.Exceptions);
        }

        // L7: the take pickup sets the taker walking; the scare pickup kicks the foot in and the sun speaks half a
        // second later.
        [Fact]
        public void TakeAndScarePickupsStartTheirScenes()
        {
            Player player = null;
            GameObject taker = null, foot = null;
            // English is set before loadConfig, so the bubble's line comes out in English.
            Pub.g_curLanguage = "english";
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                taker = LevelScene.Mover("EnemyTake", false, new MoveAction { time = 1f, x = -4f }).gameObject;
                foot = new GameObject("EnemyFoot");
                new GameObject("Sun").transform.position = new Vector3(20f, 8f, 0f);
                new GameObject("Bubbles").transform.parent = GameObject.Find("Canvas").transform;
                GameObject.Find("Global").AddComponent<GlobalProfeb>().profebBubble = Host.Prefab("Prefabs/UI/Bubble", () =>
                {
                    GameObject root = new GameObject("Bubble");
                    Bubble bubble = root.AddComponent<Bubble>();
                    bubble.text = new GameObject("Text").AddComponent<Text>();
                    bubble.bordor = new GameObject("Border").AddComponent<Image>();
                    bubble.text.transform.parent = root.transform;
                    bubble.bordor.transform.parent = root.transform;
                    return root;
                });
                Pickup(ItemType.Take, 2f);
                Pickup(ItemType.CoverKeyCollider, 4f);
            });
            GM.Instance.loadConfig();
            Host.Frame();

            Host.Trigger(player.gameObject, GameObject.Find("Take"));
            Host.Trigger(player.gameObject, GameObject.Find("CoverKeyCollider"));
            // The foot is placed at (13,6,0) as soon as the scare pickup is taken.
            Assert.Equal(new Vector3(13f, 6f, 0f), foot.transform.position);

            Host.Run(0.5f);
            // Half a second later a Bubble clone sits under Canvas/Bubbles with the line.
            Assert.Equal("You scared me!", GameObject.Find("Canvas/Bubbles/Bubble(Clone)").GetComponent<Bubble>().text.text);
            Host.Run(0.5f);
            // After a full second the foot has reached x 27.5. By then the taker has finished its
            // 1 s step of x -4, starting from x 0.
            Assert.Equal(new Vector3(27.5f, 6f, 0f), foot.transform.position);
            Assert.Equal(-4f, taker.transform.position.x, 3);
            Assert.Empty(Host.Exceptions);
        }
    }
}
