// Engine stand-in (UnityEngine): the frame loop the host drives. It keeps the scene's objects, sends the engine's
// messages by name (private ones too), runs Start before a component's first Update, Invokes, coroutines, tweens,
// and ends each frame with the Destroy calls and the scene load that were asked for, or with the quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Invocation
    {
        internal MonoBehaviour target;
        internal string method;
        internal float due;
        internal float repeat;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        static readonly List<GameObject> loaded = new List<GameObject>();
        static int loadingDepth;
        internal static int assetDepth;

        internal static float time;
        internal static float deltaTime;
        internal static float unscaledDeltaTime;
        internal static float fixedDeltaTime = 0.02f;
        internal static float timeScale = 1f;
        internal static int frame;
        static bool ended;

        internal static string activeScene = "";
        internal static string pendingScene;
        internal static readonly List<string> requestedScenes = new List<string>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static bool echo = true;

        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) { go.isAsset = true; return; }
            sceneObjects.Add(go);
            if (loadingDepth > 0) loaded.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return sceneObjects.Where(g => !g.destroyed).ToArray();
        }

        internal static int RootIndex(Transform t)
        {
            return sceneObjects.Where(g => !g.destroyed && g.transform.parent == null).ToList().IndexOf(t.gameObject);
        }

        // While a scene (or a copy) is being built, Awake and OnEnable wait until it is whole.
        internal static void BeginLoad() { loadingDepth++; }

        internal static void EndLoad()
        {
            if (--loadingDepth > 0) return;
            GameObject[] built = loaded.ToArray();
            loaded.Clear();
            foreach (GameObject go in built)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) Activate(c);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) behaviours.Add(mb);
            if (loadingDepth > 0) return;
            if (c.gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabled && !mb.live && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !mb.live) return;
            mb.live = false;
            Send(mb, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (loadingDepth > 0 || go.isAsset) return;
            bool now = go.activeInHierarchy;
            if (was == now) return;
            Walk(go.transform, now, true);
        }

        // The root's own flag has just changed; below it, an inactive object keeps its subtree as it was.
        static void Walk(Transform t, bool now, bool root)
        {
            GameObject go = t.gameObject;
            if (!root && !go.activeSelf || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (now) Activate(c);
                else
                {
                    Deactivate(c);
                    foreach (Coroutine r in coroutines) if (r.owner == c) r.done = true;
                }
            }
            foreach (Transform child in t.children.ToArray()) Walk(child, now, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy || loadingDepth > 0) return;
            if (mb.enabled) Activate(mb);
            else Deactivate(mb);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                if (list.Count > 0) break;
            }
            found = list.ToArray();
            methodCache[key] = found;
            return found;
        }

        internal static bool Send(Component c, string name, object arg = null)
        {
            MethodInfo[] methods = Methods(c.GetType(), name);
            if (methods.Length == 0) return false;
            // A message with an argument goes to the form that takes it; Invoke and the others to the one without.
            MethodInfo m = arg == null
                ? methods.FirstOrDefault(x => x.GetParameters().Length == 0)
                : methods.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                    ?? methods.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : new object[0];
            // The method's return value is dropped, so a Start or other message written as an
            // IEnumerator does not run as a coroutine here. Unity starts such a Start as a
            // coroutine.
            Guard<object>(c, () => m.Invoke(c, args), null);
            return true;
        }

        // An exception in a script is logged and the frame goes on, as in the engine.
        internal static T Guard<T>(Object context, Func<T> call, T fallback)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                exceptions.Add(e);
                Write("Exception", e.GetType().Name + ": " + e.Message + (context ? " (in " + context.name + ")" : "") + "\n" + e.StackTrace);
                return fallback;
            }
        }

        internal static void Write(string kind, string message)
        {
            log.Add(message);
            if (echo) Console.WriteLine((kind == "Log" ? "" : "[" + kind + "] ") + message);
        }

        // ---- invokes, destroy ----

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, due = time + delay, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(x => x.due <= time).OrderBy(x => x.due).ToArray())
            {
                int guard = 0;
                while (invokes.Contains(i) && i.due <= time && guard++ < 100)
                {
                    if (i.target.destroyed) { invokes.Remove(i); break; }
                    if (i.repeat < 0f) invokes.Remove(i);
                    else i.due += i.repeat > 0f ? i.repeat : 1e-6f;
                    if (!Send(i.target, i.method))
                        Write("Error", "Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                    if (i.repeat <= 0f) break;
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed) c.done = true;
                if (!c.done && c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                KeyValuePair<Object, float>[] due = pendingDestroy.Where(p => p.Value <= time + 1e-6f).ToArray();
                if (due.Length == 0) return;
                foreach (KeyValuePair<Object, float> p in due) pendingDestroy.Remove(p);
                foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                List<GameObject> tree = new List<GameObject>();
                Collect(go.transform, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray()) Deactivate(c);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    sceneObjects.Remove(g);
                }
                Forget();
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                // Destroying a Transform is ignored without a word here. Unity refuses it and logs
                // an error.
                if (comp is Transform) return;
                Deactivate(comp);
                if (comp.awoken && comp is MonoBehaviour) Send(comp, "OnDestroy");
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
                Forget();
                return;
            }
            obj.destroyed = true;
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            foreach (Transform c in t.children) Collect(c, into);
        }

        static void Forget()
        {
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
            foreach (Coroutine c in coroutines) if (c.owner.destroyed) c.done = true;
        }

        // ---- the frame ----

        internal static void Frame(float dt)
        {
            if (ended) return;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            // fixedDeltaTime is set to the frame's own step, and FixedUpdate is sent once per
            // frame below. Unity differs: it keeps a fixed step and may run FixedUpdate zero, one
            // or several times in a frame.
            fixedDeltaTime = dt;
            time += deltaTime;
            frame++;

            Steamworks.SteamStandIn.RunCallbacks();
            RunStarts();
            foreach (MonoBehaviour mb in Running()) if (mb.live && !mb.destroyed) Send(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Running()) if (mb.live && !mb.destroyed) Send(mb, "Update");
            UnitySynchronizationContext.main.Run();
            RunInvokes();
            RunCoroutines();
            DG.Tweening.TweenManager.Update(deltaTime);
            AudioSource.Advance(unscaledDeltaTime);
            foreach (MonoBehaviour mb in Running()) if (mb.live && !mb.destroyed) Send(mb, "LateUpdate");
            RunDestroys();
            if (Application.quitRequested)
            {
                Quit();
                return;
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            Input.EndFrame();
        }

        static MonoBehaviour[] Running()
        {
            return behaviours.Where(b => b.started && b.live && !b.destroyed).ToArray();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 20; round++)
            {
                MonoBehaviour[] waiting = behaviours.Where(b => !b.started && b.live && !b.destroyed).ToArray();
                if (waiting.Length == 0) return;
                foreach (MonoBehaviour mb in waiting)
                {
                    if (mb.started || !mb.live || mb.destroyed) continue;
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        // The end of the frame in which Application.Quit was called: the scripts of active objects get OnApplicationQuit,
        // then every object goes, the kept ones too, and no frame runs after that.
        static void Quit()
        {
            ended = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
            for (int round = 0; round < 100 && sceneObjects.Count > 0; round++)
                foreach (GameObject go in SceneObjects())
                    if (go.transform.parent == null) DestroyNow(go);
        }

        internal static void RequestScene(string name)
        {
            requestedScenes.Add(name);
            pendingScene = name;
        }

        static void LoadScene(string name)
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            pendingDestroy.RemoveAll(p => p.Key.destroyed);
            activeScene = name;
            Action build;
            if (sceneBuilders.TryGetValue(name, out build)) Build(build);
        }

        internal static void Build(Action build)
        {
            BeginLoad();
            try { build(); }
            finally { EndLoad(); }
        }

        internal static void Reset()
        {
            foreach (GameObject go in sceneObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            sceneObjects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            loaded.Clear();
            loadingDepth = 0;
            assetDepth = 0;
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
            frame = 0;
            ended = false;
            activeScene = "";
            pendingScene = null;
            requestedScenes.Clear();
            sceneBuilders.Clear();
            log.Clear();
            exceptions.Clear();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Physics2D.gravity = new Vector2(0f, -9.81f);
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            AudioListener.volume = 1f;
            AudioSource.Reset();
            Application.Reset();
            DG.Tweening.TweenManager.Reset();
            Steamworks.SteamStandIn.Reset();
            UnitySynchronizationContext.main.Reset();
        }
    }
}
