// Engine stand-in (UnityEngine): assets. Resources.Load reads the Resources folder beside the built game (text
// files give TextAsset, images Sprite or Texture2D, sounds AudioClip with the length of the file, fonts Font, each
// named after its file; a missing path gives null); prefabs are the objects the host registered under a path.
// Also textures that keep their pixels (decoded from files, Blit, ReadPixels, EncodeToPNG), render textures, WWW for
// file:// images, fonts, materials and JsonUtility (over LitJson). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        static Object Load(string path, Type type)
        {
            Object prefab;
            if (prefabs.TryGetValue(path, out prefab)) return type.IsInstanceOfType(prefab) ? prefab : null;
            string key = path + "|" + type.Name;
            Object found;
            if (cache.TryGetValue(key, out found)) return found;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string candidate in Directory.GetFiles(dir, file + ".*").OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(candidate) != file) continue;
                Object asset = FromFile(candidate, type);
                if (asset == null) continue;
                asset.name = file;
                cache[key] = asset;
                return asset;
            }
            return null;
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Only these extensions load. Other files give null, including .ogg and .mp3 sounds,
            // which Unity loads as AudioClip.
            switch (ext)
            {
                case ".txt":
                case ".json":
                case ".bytes":
                case ".xml":
                case ".csv":
                    return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(File.ReadAllBytes(file)) : null;
                case ".png":
                case ".jpg":
                case ".jpeg":
                    Texture2D tex = Texture2D.FromFile(file);
                    // Any image loads as a Sprite when one is asked for, while Unity gives one
                    // only for textures imported as sprites.
                    if (type == typeof(Sprite)) return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    return type.IsAssignableFrom(typeof(Texture2D)) ? tex : null;
                case ".wav":
                    return type.IsAssignableFrom(typeof(AudioClip)) ? new AudioClip(WavLength(file)) : null;
                case ".ttf":
                case ".otf":
                    return type.IsAssignableFrom(typeof(Font)) ? new Font() : null;
            }
            return null;
        }

        static float WavLength(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            if (b.Length < 44) return 0f;
            int byteRate = BitConverter.ToInt32(b, 28);
            int pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
                pos += 8 + size;
            }
            return 0f;
        }

        internal static void Reset()
        {
            prefabs.Clear();
            cache.Clear();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    public class Texture : Object
    {
        internal int m_Width = 1;
        internal int m_Height = 1;
        byte[] m_Pixels;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }

        // RGBA bytes, top row first; a new texture is transparent black.
        internal byte[] pixels
        {
            get { return m_Pixels ?? (m_Pixels = new byte[Math.Max(1, m_Width) * Math.Max(1, m_Height) * 4]); }
            set { m_Pixels = value; }
        }

        // x and y count from the bottom left, as the engine's do.
        internal int Offset(int x, int y) { return ((m_Height - 1 - y) * m_Width + x) * 4; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// The format and mip chain are ignored, and every texture keeps four bytes a pixel.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        // Copies the rectangle of RenderTexture.active into this texture at (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            // With no active render texture nothing is copied, while Unity reads from the screen
            // instead.
            if (from == null) return;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < from.width && sy < from.height && dx < width && dy < height)
                        Buffer.BlockCopy(from.pixels, from.Offset(sx, sy), pixels, Offset(dx, dy), 4);
                }
        }

        public void Apply() { }

        // A PNG or JPEG file, decoded by System.Drawing (libgdiplus under Mono).
        internal static Texture2D FromFile(string file)
        {
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(file)))
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(stream))
            {
                int w = image.Width, h = image.Height;
                System.Drawing.Imaging.BitmapData data = image.LockBits(new System.Drawing.Rectangle(0, 0, w, h),
                    System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                byte[] rgba = new byte[w * h * 4];
                for (int row = 0; row < h; row++)
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + row * data.Stride, rgba, row * w * 4, w * 4);
                image.UnlockBits(data);
                for (int i = 0; i < rgba.Length; i += 4)
                {
                    byte blue = rgba[i];
                    rgba[i] = rgba[i + 2];
                    rgba[i + 2] = blue;
                }
                return new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(file), pixels = rgba };
            }
        }
    }

    public static class ImageConversion
    {
        // The texture's own pixels, as a PNG file.
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = Math.Max(1, tex.width), h = Math.Max(1, tex.height);
            byte[] raw = new byte[(w * 4 + 1) * h];
            for (int row = 0; row < h; row++) Buffer.BlockCopy(tex.pixels, row * w * 4, raw, row * (w * 4 + 1) + 1, w * 4);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            MemoryStream ihdr = new MemoryStream();
            ihdr.Write(Be(w), 0, 4);
            ihdr.Write(Be(h), 0, 4);
            // The PNG is always 8-bit RGBA (colour type 6), whatever format the texture was made
            // with. Unity's output follows the format, for example with no alpha for RGB24.
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray());
            MemoryStream z = new MemoryStream();
            z.WriteByte(0x78);
            z.WriteByte(0x01);
            using (var d = new System.IO.Compression.DeflateStream(z, System.IO.Compression.CompressionMode.Compress, true))
                d.Write(raw, 0, raw.Length);
            uint a = 1, b2 = 0;
            foreach (byte x in raw) { a = (a + x) % 65521; b2 = (b2 + a) % 65521; }
            z.Write(Be((int)((b2 << 16) | a)), 0, 4);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] Be(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] t = Encoding.ASCII.GetBytes(type);
            s.Write(Be(data.Length), 0, 4);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in t.Concat(data))
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            s.Write(Be((int)~crc), 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        /// <summary>
        /// Each call makes a new texture and ignores depth, format and read-write, while Unity
        /// pools temporary textures. ReleaseTemporary accordingly does nothing.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            return new RenderTexture { m_Width = width, m_Height = height };
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture { m_Width = width, m_Height = height };
        }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class Graphics
    {
        // Copies the source's pixels into dest, scaled to its size (nearest pixel) when they differ.
        public static void Blit(Texture source, RenderTexture dest)
        {
            // Blit leaves RenderTexture.active as it was, while Unity's Blit makes dest the active
            // render target.
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    Buffer.BlockCopy(source.pixels, source.Offset(x * source.width / dest.width, y * source.height / dest.height),
                        dest.pixels, dest.Offset(x, y), 4);
        }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;

        public Texture2D texture { get { return m_Texture; } }

        // The engine's 100 pixels a unit.
        internal Vector2 size { get { return m_Texture == null ? Vector2.one : new Vector2(m_Texture.width / 100f, m_Texture.height / 100f); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored, so the sprite covers the whole texture, and its size
            // uses 100 pixels a unit.
            return new Sprite { m_Texture = texture };
        }
    }

    public class WWW : IDisposable
    {
        readonly string m_Url;

        public WWW(string url) { m_Url = url; }

        public void Dispose() { }

        public string url { get { return m_Url; } }

        public Texture2D texture
        {
            get
            {
                string path = m_Url.StartsWith("file://") ? m_Url.Substring(7) : m_Url;
                return File.Exists(path) ? Texture2D.FromFile(path) : new Texture2D(8, 8);
            }
        }
    }

    public struct CharacterInfo
    {
        internal int m_Advance;

        public int advance { get { return m_Advance; } }
    }

    public class Font : Object
    {
        readonly HashSet<string> requested = new HashSet<string>();

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            return GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        }

        // A glyph has data only once requested into the font texture at that size and style.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            bool found = requested.Contains(ch + "|" + size + "|" + style);
            // The advance is always half the font size, not the glyph's real width as in Unity.
            info = new CharacterInfo { m_Advance = found ? size / 2 : 0 };
            return found;
        }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            foreach (char c in characters) requested.Add(c + "|" + size + "|" + style);
        }
    }

    public class AudioClip : Object
    {
        readonly float m_Length;

        internal AudioClip(float length) { m_Length = length; }

        public float length { get { return m_Length; } }
    }

    public class Material : Object
    {
        internal Color color = Color.white;
        Vector2 m_Offset;

        public Vector2 mainTextureOffset
        {
            internal get { return m_Offset; }
            set { m_Offset = value; }
        }
    }

    public static class JsonUtility
    {
        // Public and [SerializeField] fields, as the engine's serializer writes them.
        public static string ToJson(object obj)
        {
            LitJson.JsonWriter w = new LitJson.JsonWriter();
            Write(w, obj);
            return w.ToString();
        }

        public static T FromJson<T>(string json)
        {
            LitJson.JsonData data;
            try
            {
                data = LitJson.JsonMapper.ToObject(json);
            }
            catch (Exception e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            return (T)Read(data, typeof(T));
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)));
        }

        static void Write(LitJson.JsonWriter w, object v)
        {
            // A null value of any type is written as an empty string. Unity writes [] for a null
            // array and an object with default fields for a null nested object.
            if (v == null) { w.Write(""); return; }
            Type t = v.GetType();
            if (v is string) w.Write((string)v);
            else if (v is bool) w.Write((bool)v);
            else if (v is int || t.IsEnum) w.Write(Convert.ToInt32(v));
            else if (v is float || v is double) w.Write(Convert.ToDouble(v));
            else if (v is IList)
            {
                w.WriteArrayStart();
                foreach (object item in (IList)v) Write(w, item);
                w.WriteArrayEnd();
            }
            else
            {
                w.WriteObjectStart();
                foreach (FieldInfo f in Fields(t))
                {
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(v));
                }
                w.WriteObjectEnd();
            }
        }

        static object Read(LitJson.JsonData d, Type t)
        {
            if (t == typeof(string)) return d == null ? "" : d.IsString ? (string)d : d.ToJson();
            if (d == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(bool)) return d.IsBoolean && (bool)d;
            if (t == typeof(int) || t.IsEnum) return d.IsInt ? (int)d : (int)Convert.ToDouble(d.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            if (t == typeof(float)) return (float)double.Parse(d.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            if (t == typeof(double)) return double.Parse(d.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            // An array or List field lands here and throws, since a JSON array is not an object,
            // while Unity reads array and List fields.
            if (!d.IsObject) throw new ArgumentException("JSON parse error: an object was expected for " + t.Name);
            object o = Activator.CreateInstance(t, true);
            IDictionary dict = d;
            foreach (FieldInfo f in Fields(t))
                if (dict.Contains(f.Name)) f.SetValue(o, Read(d[f.Name], f.FieldType));
            return o;
        }
    }
}
