// The start: the engine is the scripts' host, so this program does the host's part for the first scene and no more.
// It builds what the boot scene holds, runs frames and prints what the game logs, and once "Select" is requested
// ends the game as closing its window does (Application.Quit and the frame that ends it), which leaves the cloud save
// file beside the player prefs.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static class BootScene
    {
        /// <summary>The boot scene's objects: Global with GM, StartGame with its logo, black image and
        /// inactive loading text, and the AudioManager.</summary>
        public static StartGame Build()
        {
            StartGame start = null;
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                new GameObject("AudioManager").AddComponent<AudioManager>();
                GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
                canvas.AddComponent<Canvas>();
                start = new GameObject("StartGame").AddComponent<StartGame>();
                start.black = Child(canvas, "ImageBlack").AddComponent<Image>();
                start.logo = Child(canvas, "Logo").AddComponent<Image>();
                start.txtLoading = Child(canvas, "TextLoading").AddComponent<Text>();
                start.txtLoading.gameObject.SetActive(false);
            });
            Host.ActiveScene = "Start";
            return start;
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.parent = parent.transform;
            return go;
        }
    }

    public static class Program
    {
        public static int Main()
        {
            Host.Reset();
            BootScene.Build();
            for (int frame = 0; frame < 60 * 30 && !Host.RequestedScenes.Contains("Select"); frame++) Host.Frame();
            bool done = Host.RequestedScenes.Contains("Select");
            Console.WriteLine(done
                ? string.Format("Scene \"Select\" requested after {0:F2} s.", Host.Time)
                : "Scene \"Select\" was not requested.");
            Application.Quit();
            Host.Frame();
            return done ? 0 : 1;
        }
    }
}
