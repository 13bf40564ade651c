// A stand-in for the Unity engine's maths: random numbers, Mathf, colours and vectors.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random random = new();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// NextDouble is below 1, so this never returns maxInclusive itself, unlike Unity, where
        /// the float range includes its upper bound.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Abs(float f) => System.Math.Abs(f);
        public static int FloorToInt(float f) => (int)System.Math.Floor(f);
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

        public static Color black => new(0, 0, 0);

        public static implicit operator Color(Color32 c) => new(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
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

        public static Vector3 zero => new(0, 0, 0);

        /// <summary>
        /// Prints each coordinate in the default number format, unlike Unity, which rounds to a
        /// fixed number of decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}
