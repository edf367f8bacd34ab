// Stand-in for the Unity engine (UnityEngine), not the engine itself: vectors, rotations about z (the
// game is flat in x-y), colours, Mathf and Random.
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

        public Vector2 normalized
        {
            get { return ((Vector3)this).normalized; }
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return Vector3.Lerp(a, b, t);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 0 ? this * (1 / magnitude) : zero; }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// Rotations here are about z alone.
    /// </summary>
    public struct Quaternion
    {
        public float z, w;
        public static readonly Quaternion identity = Euler(0, 0, 0);

        /// <summary>
        /// The turn is taken between -180 and 180 degrees, so a small turn to the right has a negative z.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            // The x and y arguments are ignored, unlike Unity, whose Euler turns about all three
            // axes; only z and w are set.
            float half = ((z % 360 + 540) % 360 - 180) * Mathf.Deg2Rad / 2;
            return new Quaternion { z = MathF.Sin(half), w = MathF.Cos(half) };
        }

        /// <summary>
        /// The turn about z in degrees, from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, (2 * MathF.Atan2(z, w) * Mathf.Rad2Deg + 360) % 360); }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color clear = new Color(0, 0, 0, 0);

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public const float Deg2Rad = MathF.PI / 180;

        public static float Atan2(float y, float x)
        {
            return MathF.Atan2(y, x);
        }

        public static float Pow(float f, float p)
        {
            return MathF.Pow(f, p);
        }

        public static float Abs(float f)
        {
            return MathF.Abs(f);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0, 1);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0 here and again by Host.Reset, so every run draws the same numbers, unlike
        /// Unity, which seeds its generator at startup.
        /// </summary>
        internal static System.Random generator = new System.Random(0);

        /// <summary>
        /// From min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // max is never returned here because NextDouble stays below 1, unlike Unity, whose
            // float Range can return max.
            return min + (float)generator.NextDouble() * (max - min);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0, 2 * MathF.PI), radius = MathF.Sqrt((float)generator.NextDouble());
                return new Vector2(MathF.Cos(angle) * radius, MathF.Sin(angle) * radius);
            }
        }
    }
}
