// Engine stand-in (UnityEngine): renderers, the camera, canvases, the animator and audio. Nothing is drawn or heard:
// each keeps the values the scripts set and read (a renderer's bounds follow its transform's scale; a playing
// source stops after its clip's length).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;
        int m_SortingLayerID;
        int m_SortingOrder;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material { name = "Default (Instance)" }); }
            set { m_Material = value; }
        }

        public int sortingLayerID
        {
            get { return m_SortingLayerID; }
            set { m_SortingLayerID = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        internal virtual Vector2 LocalSize { get { return Vector2.one; } }

        public Bounds bounds
        {
            get
            {
                // Centred on the transform, with no rotation or sprite pivot taken in; Unity's
                // bounds follow the rotated mesh or sprite and its pivot.
                Vector3 s = transform.lossyScale;
                Vector2 size = LocalSize;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        Sprite m_Sprite;
        Color m_Color = Color.white;
        bool m_FlipX, m_FlipY;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool flipX
        {
            internal get { return m_FlipX; }
            set { m_FlipX = value; }
        }

        public bool flipY
        {
            internal get { return m_FlipY; }
            set { m_FlipY = value; }
        }

        internal override Vector2 LocalSize { get { return m_Sprite == null ? Vector2.one : m_Sprite.size; } }
    }

    public class MeshRenderer : Renderer
    {
        internal Vector2 size = Vector2.one;

        internal override Vector2 LocalSize { get { return size; } }
    }

    public class TextMesh : Component
    {
        string m_Text = "";

        public string text
        {
            internal get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class Camera : Behaviour
    {
        bool m_Orthographic = true;
        internal float orthographicSize = 5f;

        // The enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        // World units per pixel at a distance (the orthographic size, or a 60 degree view).
        float Scale(float distance)
        {
            // The view angle is fixed here, while Unity uses the camera's own field of view; both
            // conversions below also ignore the camera's rotation and viewport rect, which Unity
            // takes into account.
            float half = m_Orthographic ? orthographicSize : Mathf.Abs(distance) * 0.57735f;
            return half / (Screen.height / 2f);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float d = position.z - c.z;
            float s = Scale(d);
            return new Vector3((position.x - c.x) / s + Screen.width / 2f, (position.y - c.y) / s + Screen.height / 2f, d);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float s = Scale(position.z);
            return new Vector3(c.x + (position.x - Screen.width / 2f) * s, c.y + (position.y - Screen.height / 2f) * s, c.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
        internal RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;

        public RenderMode renderMode { get { return m_RenderMode; } }

        internal override void Attached()
        {
            gameObject.transform.BecomeRect();
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool GetBool(string name)
        {
            bool v;
            // A name that was never set gives false without a message; Unity logs a warning for a
            // parameter its controller does not define.
            return bools.TryGetValue(name, out v) && v;
        }

        /// <summary>
        /// Any name is stored, even one never declared; Unity warns and ignores a parameter its
        /// controller does not define.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }

        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();
        AudioClip m_Clip;
        float m_Volume = 1f;
        bool m_Loop;
        float position;
        internal float spatial;
        internal float distance = 500f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            internal get { return m_Volume; }
            set { m_Volume = value; }
        }

        public bool loop
        {
            internal get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float spatialBlend { set { spatial = value; } }

        public float maxDistance { set { distance = value; } }

        public bool isPlaying { get { return playing.Contains(this) && !destroyed; } }

        public void Play()
        {
            position = 0f;
            if (m_Clip != null && !playing.Contains(this)) playing.Add(this);
        }

        public void Stop() { playing.Remove(this); }

        // Sound plays in real time, whatever the time scale.
        internal static void Advance(float dt)
        {
            playing.RemoveAll(s => s.destroyed);
            foreach (AudioSource s in playing.ToArray())
            {
                s.position += dt;
                if (s.position >= s.m_Clip.length)
                {
                    if (s.m_Loop) s.position -= s.m_Clip.length > 0f ? s.m_Clip.length : s.position;
                    else playing.Remove(s);
                }
            }
        }

        internal static void Reset() { playing.Clear(); }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
