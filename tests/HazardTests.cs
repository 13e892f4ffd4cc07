/*
 * Tests what KillWithEffect does when the player enters it: with a world effect, with an effect on
 * the UI canvas, and beside a PunchFlyDirection. Each test builds the player and a box at the same
 * spot through LevelScene and runs one frame. It then fires the trigger and reads positions,
 * scales and the defeat dialog over simulated time.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HazardTests : GameTest
    {
        // L3: the player entering a hazard dies and is hidden, the crash effect appears where it was at the
        // hazard's scale and goes after its time, and the defeat dialog still follows after 1.4 s.
        [Fact]
        public void HazardKillsAndHidesThePlayerBehindItsEffect()
        {
            Player player = null;
            GameObject hazard = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(new Vector3(4f, 2f, 0f));
                // The box sits on the player at (4, 2), which also fixes where the effect must
                // appear.
                hazard = LevelScene.Box("Saw", new Vector3(4f, 2f, 0f));
                KillWithEffect kill = hazard.AddComponent<KillWithEffect>();
                kill.type = EffectType.ObjectEffect;
                kill.profebCrash = Host.Prefab("Prefabs/Effect/Crash", () => new GameObject("Crash"));
                kill.scale = 2f;
                kill.lastTime = 0.5f;
            });
            Host.Frame();

            Host.Trigger(player.gameObject, hazard);
            Assert.True(player.IsDead);
            Assert.False(player.gameObject.activeSelf);
            GameObject effect = GameObject.Find("Crash(Clone)");
            Assert.Equal(new Vector3(4f, 2f, 0f), effect.transform.position);
            // A scale of 2 becomes a uniform local scale of (2, 2, 2).
            Assert.Equal(new Vector3(2f, 2f, 2f), effect.transform.localScale);

            Host.Run(0.6f);
            // Unity's bool conversion is false for a destroyed object, and 0.6 s is past the 0.5 s
            // lastTime.
            Assert.False(effect);
            // No dialog yet at 0.6 s; the next 0.9 s put the check at 1.5 s, past the dialog's
            // delay.
            Assert.Null(GameObject.Find("Canvas/UI/DefeatDialog(Clone)"));
            Host.Run(0.9f);
            Assert.NotNull(GameObject.Find("Canvas/UI/DefeatDialog(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        // L3: an effect on the UI is placed at the player's screen point under "CanvasEffect", pops in, and stays
        // pinned to that spot in the world while the camera follows on.
        [Fact]
        public void UIEffectStaysOnTheSpotWhereThePlayerDied()
        {
            Player player = null;
            GameObject hazard = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                // The spawned effect is later looked up under this object.
                new GameObject("CanvasEffect");
                hazard = LevelScene.Box("Spikes", Vector3.zero);
                KillWithEffect kill = hazard.AddComponent<KillWithEffect>();
                kill.type = EffectType.UIEffect;
                kill.profebCrash = Host.Prefab("Prefabs/Effect/Boom", () =>
                {
                    GameObject root = new GameObject("Boom");
                    root.AddComponent<EffectUIFixed>();
                    GameObject image = new GameObject("Image");
                    image.transform.parent = root.transform;
                    // The image starts at zero scale, so reaching (1, 1, 1) shows the pop-in.
                    image.transform.localScale = Vector3.zero;
                    image.AddComponent<EffectUIScript>();
                    return root;
                });
            });
            Host.Frame();
            Vector3 spot = player.transform.position;

            Host.Trigger(player.gameObject, hazard);
            Transform boom = GameObject.Find("CanvasEffect/Boom(Clone)").transform;
            // At spawn the position equals the spot's screen point, z included.
            Assert.Equal(Camera.main.WorldToScreenPoint(spot), boom.position);

            Host.Frame();
            // Moving the camera 2 units shifts the spot's screen point, so the effect has to
            // follow; the later check compares only x and y, with z at 0.
            Camera.main.transform.position += new Vector3(2f, 0f, 0f);
            Host.Run(0.3f);
            Vector3 screen = Camera.main.WorldToScreenPoint(spot);
            Assert.Equal(new Vector3(screen.x, screen.y, 0f), boom.position);
            Assert.Equal(Vector3.one, boom.Find("Image").localScale);
            Assert.Empty(Host.Exceptions);
        }

        // A hazard that also punches leaves the player alive to its punch.
        [Fact]
        public void PunchingHazardLeavesThePlayerToThePunch()
        {
            Player player = null;
            GameObject car = null;
            Host.Build(() =>
            {
                player = LevelScene.Build(Vector3.zero);
                car = LevelScene.Box("Car", Vector3.zero);
                car.AddComponent<Rigidbody2D>();
                car.AddComponent<KillWithEffect>();
                car.AddComponent<PunchFlyDirection>().direction = new Vector3(6f, 2f, 0f);
            });
            Host.Frame();

            Host.Trigger(player.gameObject, car);
            Host.Run(1f);
            Assert.False(player.IsDead);
            // The player started at the origin and ends alive at the punch direction (6, 2, 0).
            Assert.Equal(new Vector3(6f, 2f, 0f), player.transform.position);
        }
    }
}
