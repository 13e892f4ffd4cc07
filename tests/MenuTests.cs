/*
 * Drives the main menu through its click handlers and checks the boot-time hack overlay with and
 * without Steam. BootThenOverlay builds the boot scene and lets a frame pass before the overlay is
 * made, so the overlay's components start after boot has run.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        // B12: Settings shrinks the menu and grows the settings panel with the menu sound; Continue goes to the hub.
        [Fact]
        public void SettingsSwapsThePanelsAndContinueGoesToTheHub()
        {
            UIMenu menu = null;
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                new GameObject("AudioManager").AddComponent<AudioManager>();
                menu = new GameObject("UIMenu").AddComponent<UIMenu>();
                menu.UISetting = new GameObject("UISetting");
                menu.UISetting.transform.localScale = Vector3.zero;
                menu.UINewGame = new GameObject("UINewGame");
            });
            Host.Frame();

            menu.OnClickSettings();
            // After 0.1 s the menu has shrunk to zero and one menu sound object exists. The
            // further 0.3 s, 0.4 s in all, brings the settings panel from zero to full scale.
            Host.Run(0.1f);
            Assert.Equal(Vector3.zero, menu.transform.localScale);
            Assert.Single(Host.Objects("Audio: menu"));
            Host.Run(0.3f);
            Assert.Equal(Vector3.one, menu.UISetting.transform.localScale);

            menu.OnClickContinueGame();
            Host.Frame();
            Assert.Equal(new[] { "Main" }, Host.RequestedScenes);
        }

        // B14: a run without Steam keeps the hack overlay with its number, which F10 hides; with Steam it goes.
        [Fact]
        public void HackOverlayShowsOnlyWithoutSteam()
        {
            GameObject overlay = BootThenOverlay();
            Assert.True(overlay.activeSelf);
            // Number is one of the two Text children that BootThenOverlay hangs under the overlay;
            // the other is ID.
            Text number = overlay.transform.Find("Number").GetComponent<Text>();
            Assert.Equal("1", number.text);
            Host.Tap(KeyCode.F10);
            Assert.False(number.gameObject.activeSelf);

            Host.Reset();
            Host.RunSteam("english", 76561190000000001, "Ann", 76561190000000001);
            // The same boot now runs with Steam, and the overlay built after it ends up inactive.
            Assert.False(BootThenOverlay().activeSelf);
        }

        static GameObject BootThenOverlay()
        {
            Start.BootScene.Build();
            Host.Frame();
            GameObject overlay = new GameObject("Hack");
            overlay.AddComponent<HackShow>();
            foreach (string name in new[] { "ID", "Number" })
                new GameObject(name).AddComponent<Text>().transform.parent = overlay.transform;
            overlay.AddComponent<DebugInfo>();
            Host.Frame();
            return overlay;
        }
    }
}
