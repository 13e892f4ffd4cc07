// Engine stand-in (UnityEngine): the value types the scripts use (vectors, rotations, colours, rectangles, bounds,
// Mathf, Random). Plain, and only what the scripts call; what the stand-in itself needs is internal.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
        internal static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        internal float sqrMagnitude { get { return x * x + y * y + z * z; } }
        internal float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        // As in the engine, equality is approximate.
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 down { get { return new Vector2(0f, -1f); } }
        public static Vector2 left { get { return new Vector2(-1f, 0f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }

        internal float sqrMagnitude { get { return x * x + y * y; } }
        internal float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return dx * dx + dy * dy < 9.99999944E-11f;
        }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
        }
    }

    public struct Vector4
    {
        internal float x;
        internal float y;
        internal float z;
        internal float w;
    }

    public struct Quaternion
    {
        /// <summary>
        /// Only z is public here. Unity's Quaternion exposes x, y, z and w to scripts.
        /// </summary>
        internal float x;
        internal float y;
        public float z;
        internal float w;

        internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // A default (all zero) quaternion counts as no rotation, as the engine treats it.
        internal Quaternion Valid { get { return x == 0f && y == 0f && z == 0f && w == 0f ? identity : this; } }

        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }

        // The engine's order: z first, then x, then y.
        public static Quaternion Euler(Vector3 euler)
        {
            double d = Math.PI / 360.0;
            Quaternion qx = new Quaternion((float)Math.Sin(euler.x * d), 0f, 0f, (float)Math.Cos(euler.x * d));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(euler.y * d), 0f, (float)Math.Cos(euler.y * d));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(euler.z * d), (float)Math.Cos(euler.z * d));
            return Mul(Mul(qy, qx), qz);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = Valid;
                double m12 = 2.0 * (q.y * q.z - q.w * q.x);
                double m02 = 2.0 * (q.x * q.z + q.w * q.y);
                double m22 = 1.0 - 2.0 * (q.x * q.x + q.y * q.y);
                double m10 = 2.0 * (q.x * q.y + q.w * q.z);
                double m11 = 1.0 - 2.0 * (q.x * q.x + q.z * q.z);
                double m20 = 2.0 * (q.x * q.z - q.w * q.y);
                double m00 = 1.0 - 2.0 * (q.y * q.y + q.z * q.z);
                double ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
                double ey, ez;
                if (Math.Abs(m12) < 0.9999999)
                {
                    ey = Math.Atan2(m02, m22);
                    ez = Math.Atan2(m10, m11);
                }
                else
                {
                    ey = Math.Atan2(-m20, m00);
                    ez = 0.0;
                }
                return new Vector3(Angle(ex), Angle(ey), Angle(ez));
            }
        }

        static float Angle(double radians)
        {
            double deg = radians * 180.0 / Math.PI;
            deg %= 360.0;
            if (deg < 0) deg += 360.0;
            if (deg > 359.9999) deg = 0;
            return (float)deg;
        }

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            a = a.Valid; b = b.Valid;
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            q = q.Valid;
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            q = q.Valid;
            float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
            float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
            float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
            float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
            return new Vector3(
                (1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
                (xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
                (xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        /// <summary>
        /// Alpha is internal in this stub. Unity's Color.a is public, so scripts there can read and
        /// set it.
        /// </summary>
        internal float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        internal static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Rect
    {
        float m_x, m_y, m_width, m_height;

        public Rect(float x, float y, float width, float height) { m_x = x; m_y = y; m_width = width; m_height = height; }

        public float x { get { return m_x; } }
        public float y { get { return m_y; } }
        public float width { get { return m_width; } }
        public float height { get { return m_height; } }
    }

    public struct Bounds
    {
        Vector3 m_center;
        Vector3 m_extents;

        internal Bounds(Vector3 center, Vector3 size) { m_center = center; m_extents = size * 0.5f; }

        public Vector3 center { get { return m_center; } }
        public Vector3 extents { get { return m_extents; } }
        public Vector3 size { get { return m_extents * 2f; } }
        internal Vector3 min { get { return m_center - m_extents; } }
        internal Vector3 max { get { return m_center + m_extents; } }

        // 2D tests: z is ignored, as the 2D physics ignores it.
        internal bool Contains2D(Vector2 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        internal bool Overlaps2D(Bounds o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        internal static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();

        // The float form includes both ends; the int form excludes the maximum.
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
    }
}
