// Stand-in for Unity's UnityEngine.Color: an RGBA float colour and the named colours used.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color cyan => new Color(0f, 1f, 1f, 1f);

        // Approximate equality, as in Unity (compared as Vector4).
        public static bool operator ==(Color l, Color r) =>
            (l.r - r.r) * (l.r - r.r) + (l.g - r.g) * (l.g - r.g) + (l.b - r.b) * (l.b - r.b) + (l.a - r.a) * (l.a - r.a) < 1e-10f;
        public static bool operator !=(Color l, Color r) => !(l == r);

        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b && a == other.a;
        public override bool Equals(object other) => other is Color c && Equals(c);
        public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
    }
}
