// Plain stand-in for the Unity engine, written to run the game's scripts here (Unity is not on
// these machines): its value types, Random, and the text measure of TextGenerator.
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => default(Vector2);
        public float sqrMagnitude => x * x + y * y;

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt(new Vector2(a.x - b.x, a.y - b.y).sqrMagnitude);
        }

        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
    }

    public struct Vector2Int
    {
        public int x, y;
    }

    public struct Rect
    {
        public float width, height;
        public Vector2 size => new Vector2(width, height);
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// The int max is exclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public enum TextAnchor { UpperLeft, MiddleLeft, MiddleRight }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
    }

    /// <summary>
    /// Each character is half the font size wide; lines wrap at the extents' width and are the font
    /// size high. The preferred width is that of one unwrapped line.
    /// </summary>
    public class TextGenerator
    {
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            return str.Length * settings.fontSize / 2f;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            return (float)Math.Max(1, Math.Ceiling(GetPreferredWidth(str, settings) / settings.generationExtents.x)) * settings.fontSize;
        }
    }
}
