using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AudioTests : GameTest
    {
        static int Playing(string clip)
        {
            return Host.Objects("Audio: " + clip).Count(o => o != null && o.GetComponent<AudioSource>().isPlaying);
        }

        // B11: at most seven sounds play at once; an eighth is dropped, and once they end a new one plays.
        [Fact]
        public void AnEighthSoundIsDroppedWhileSevenPlay()
        {
            AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            AudioClip menu = (AudioClip)Resources.Load("Audio/menu");

            for (int i = 0; i < 8; i++) audio.Play(menu);
            Host.Frame();
            Assert.Equal(7, Playing("menu"));

            Host.Run(menu.length);
            Assert.Empty(Host.Objects("Audio: menu"));

            audio.Play(menu);
            Host.Frame();
            Assert.Equal(1, Playing("menu"));
        }

        // A looping sound on an object keeps playing past its clip's length.
        [Fact]
        public void LoopingSoundOnAnObjectKeepsPlaying()
        {
            AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            AudioClip menu = (AudioClip)Resources.Load("Audio/menu");
            audio.Play3D(menu, new GameObject("Car"), 1, true);
            Host.Run(menu.length * 2);
            Assert.Equal(1, Playing("menu"));
        }

        // B11: the music object survives scene loads and the next scene's copy removes itself; a quiet volume is
        // lifted to half and saved.
        [Fact]
        public void OneMusicObjectIsKeptAcrossScenes()
        {
            GameObject bgm = new GameObject("Bgm");
            bgm.AddComponent<BGMNotDelete>();
            Host.Scene("Select", () => new GameObject("Bgm").AddComponent<BGMNotDelete>());
            AudioListener.volume = 0.2f;

            UnityEngine.SceneManagement.SceneManager.LoadScene("Select");
            Host.RunFrames(2);
            new GameObject("Volume").AddComponent<VolumeBegin>();

            Assert.Equal(new[] { bgm }, Host.Objects("Bgm"));
            Assert.Equal(0.5f, AudioListener.volume);
            Assert.Equal("0.5", PlayerPrefs.GetString("data_volume"));
        }
    }
}
