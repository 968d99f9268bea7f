// Stand-in for the Unity engine, not the engine itself: the value types and the static helpers
// that the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public float sqrMagnitude => x * x + y * y;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Kept as its Euler angles: the scripts only make rotations and turn them.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length)
        {
            // A negative t keeps its sign through %, so the result can fall below 0; for example,
            // t = -1 and length = 2 give -1 here, but Unity wraps t into 0 to 2 * length first and
            // gives 1.
            float m = t % (2 * length);
            return length - Math.Abs(m - length);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            // Reseeds System.Random, so a seed repeats the same run here but not the numbers that
            // Unity's own generator gives for that seed.
            random = new System.Random(seed);
        }

        // Both ends included.
        public static float Range(float min, float max) => min + random.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (max - min);

        // The maximum excluded; Range(0, 0) gives 0.
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, valueMin, valueMax, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
        {
            float h = Range(hueMin, hueMax) * 6f, s = Range(saturationMin, saturationMax), v = Range(valueMin, valueMax);
            float Channel(float n)
            {
                float k = (n + h) % 6;
                return v - v * s * Math.Clamp(Math.Min(k, 4 - k), 0f, 1f);
            }
            return new Color(Channel(5), Channel(3), Channel(1), Range(alphaMin, alphaMax));
        }
    }
}
