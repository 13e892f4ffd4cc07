// The host's part, which the engine plays for the scripts: it builds scenes and prefabs, runs frames, presses keys,
// moves the mouse, sends triggers, collisions and clicks, and reports what the game asked for (scenes, logs). It is
// this stand-in's own small API, used by the start (examples/Start) and the tests.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static class Host
    {
        public const float Step = 1f / 60f;

        /// <summary>Empties the scene and every engine state, as a fresh start of the player.</summary>
        public static void Reset() { Engine.Reset(); }

        /// <summary>Whether what the game logs is also printed.</summary>
        public static bool Echo
        {
            get { return Engine.echo; }
            set { Engine.echo = value; }
        }

        public static IList<string> Log { get { return Engine.log; } }

        public static IList<Exception> Exceptions { get { return Engine.exceptions; } }

        /// <summary>The scenes the game asked for, in order.</summary>
        public static IList<string> RequestedScenes { get { return Engine.requestedScenes; } }

        public static string ActiveScene
        {
            get { return Engine.activeScene; }
            set { Engine.activeScene = value; }
        }

        public static bool QuitRequested { get { return Application.quitRequested; } }

        public static IList<string> OpenedUrls { get { return Application.openedUrls; } }

        public static float Time { get { return Engine.time; } }

        /// <summary>The scene's objects of that name, active or not.</summary>
        public static GameObject[] Objects(string name)
        {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(Engine.SceneObjects(), g => g.name == name));
        }

        public static void Frame(float dt = Step) { Engine.Frame(dt); }

        public static void RunFrames(int frames, float dt = Step)
        {
            for (int i = 0; i < frames; i++) Engine.Frame(dt);
        }

        /// <summary>Runs frames until the given real time has passed.</summary>
        public static void Run(float seconds, float dt = Step)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            RunFrames(frames, dt);
        }

        /// <summary>Builds objects as a scene holds them: Awake and OnEnable run once everything is built.</summary>
        public static void Build(Action build) { Engine.Build(build); }

        /// <summary>Registers a prefab (an asset outside the scene) under its Resources path.</summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            Engine.assetDepth++;
            GameObject go;
            try { go = build(); }
            finally { Engine.assetDepth--; }
            Resources.prefabs[path] = go;
            return go;
        }

        /// <summary>What a scene holds, built when the game loads it.</summary>
        public static void Scene(string name, Action build) { Engine.sceneBuilders[name] = build; }

        public static void Press(KeyCode key) { Input.Press(key); }

        public static void Release(KeyCode key) { Input.Release(key); }

        /// <summary>Presses a key for one frame, then releases it over the next.</summary>
        public static void Tap(KeyCode key, float dt = Step)
        {
            Input.Press(key);
            Engine.Frame(dt);
            Input.Release(key);
            Engine.Frame(dt);
        }

        public static void Axis(string name, float value) { Input.SetAxis(name, value); }

        public static void MouseAt(Vector3 screenPosition) { Input.SetMouse(screenPosition); }

        /// <summary>Sends a message by name to every script on the object (OnMouseDown, OnApplicationQuit, ...).</summary>
        public static void Send(GameObject target, string message, object argument = null)
        {
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, message, argument);
        }

        /// <summary>Both objects get OnTrigger{stage}2D with the other's collider (disabled scripts too).</summary>
        public static void Trigger(GameObject a, GameObject b, string stage = "Enter")
        {
            Collider2D ca = ColliderOf(a), cb = ColliderOf(b);
            Send(a, "OnTrigger" + stage + "2D", cb);
            Send(b, "OnTrigger" + stage + "2D", ca);
        }

        /// <summary>Both objects get OnCollision{stage}2D; a's contact normal is given, b's is its opposite.</summary>
        public static void Collide(GameObject a, GameObject b, Vector2 normalForA, string stage = "Enter")
        {
            Collider2D ca = ColliderOf(a), cb = ColliderOf(b);
            Send(a, "OnCollision" + stage + "2D", new Collision2D(cb, normalForA));
            Send(b, "OnCollision" + stage + "2D", new Collision2D(ca, -normalForA));
        }

        static Collider2D ColliderOf(GameObject go)
        {
            Collider2D c = go.GetComponent<Collider2D>();
            if (c == null) throw new InvalidOperationException(go.name + " has no Collider2D");
            return c;
        }

        public static void Click(Button button) { button.onClick.Invoke(); }

        public static void PointerClick(GameObject target)
        {
            foreach (IPointerClickHandler h in target.transform.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
        }

        public static void Type(InputField field, string text) { field.m_Text = text; }

        /// <summary>Sets the Steam client stand-in running, for a test only; nothing else turns it on.</summary>
        public static void RunSteam(string language, ulong steamId, string personaName, ulong appOwner)
        {
            Steamworks.SteamStandIn.Running = true;
            Steamworks.SteamStandIn.Language = language;
            Steamworks.SteamStandIn.SteamId = steamId;
            Steamworks.SteamStandIn.PersonaName = personaName;
            Steamworks.SteamStandIn.AppOwnerId = appOwner;
        }

        public static IDictionary<string, int> SteamStats { get { return Steamworks.SteamStandIn.Stats; } }

        public static IDictionary<string, bool> SteamAchievements { get { return Steamworks.SteamStandIn.Achievements; } }

        public static void SteamDispatch<T>(T result) { Steamworks.SteamStandIn.Dispatch(result); }
    }
}
