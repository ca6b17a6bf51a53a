// Stand-in for the Unity engine's math types, Time, Random and Mathf: the members the scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <summary>Linear interpolation with t clamped to [0, 1].</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return a + (b - a) * t;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Holds Euler angles only: the stand-in never turns positions by a rotation, so composing
    /// rotations is adding their angles.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            // The angles are stored as given modulo 360, so a negative angle stays negative:
            // Euler(-90, 0, 0) reads back as -90 here, while Unity's eulerAngles would read 270.
            return new Quaternion { eulerAngles = new Vector3(x % 360f, y % 360f, z % 360f) };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        /// <summary>Rounds halves to the even neighbour, as the engine does.</summary>
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f, MidpointRounding.ToEven);
        }
    }

    public static class Time
    {
        /// <summary>The one fixed step that every frame takes.</summary>
        public const float Step = 0.02f;
        internal static long frames;

        /// <summary>
        /// Unity's deltaTime follows the real length of each frame, but this stub always returns
        /// Step, so time moves by exactly 0.02 per frame.
        /// </summary>
        public static float deltaTime { get { return Step; } }
        public static float time { get { return (float)(frames * (double)Step); } }
    }

    public static class Random
    {
        static System.Random rng;

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        /// <summary>An integer from min up to, but not including, max.</summary>
        public static int Range(int min, int max)
        {
            return max > min ? min + Next(max - min) : min;
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (Next(16777217) / 16777216f);
        }

        static int Next(int n)
        {
            rng = rng ?? new System.Random();
            return rng.Next(n);
        }
    }
}
