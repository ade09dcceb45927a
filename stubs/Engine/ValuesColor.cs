// Stand-in for the engine's colour types: Color, Color32, ColorUtility, Gradient and its keys.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        public static Color Lerp(Color a, Color b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
        public static Color LerpUnclamped(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
        public static Color operator -(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
        public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
        public static Color operator *(Color a, float d) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
        public static Color operator *(float d, Color a) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
        public static Color operator /(Color a, float d) { return new Color(a.r / d, a.g / d, a.b / d, a.a / d); }

        public static bool operator ==(Color a, Color b)
        {
            float dr = a.r - b.r, dg = a.g - b.g, db = a.b - b.b, da = a.a - b.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }
        public static bool operator !=(Color a, Color b) { return !(a == b); }

        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

        public bool Equals(Color other) { return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a); }
        public override bool Equals(object other) { return other is Color && Equals((Color)other); }
        public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }

        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "RGBA(" + r.ToString("F3", c) + ", " + g.ToString("F3", c) + ", " + b.ToString("F3", c) + ", " + a.ToString("F3", c) + ")";
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color32(Color c)
        {
            return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        }

        static byte ToByte(float v) { return (byte)Mathf.Round(Mathf.Clamp01(v) * 255f); }

        public static Color32 Lerp(Color32 a, Color32 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
        }

        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class ColorUtility
    {
        /// <summary>Reads "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a few colour names.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(1f, 1f, 1f, 1f);
            if (string.IsNullOrEmpty(htmlString)) return false;
            string s = htmlString.Trim();
            if (s[0] != '#')
            {
                // Only these names parse in this stub. Unity also accepts darkblue, lightblue,
                // purple, silver, brown, maroon, olive, navy and teal, which give false here.
                switch (s.ToLowerInvariant())
                {
                    case "red": color = Color.red; return true;
                    case "green": color = new Color(0f, 0.5019608f, 0f, 1f); return true;
                    case "lime": color = Color.green; return true;
                    case "blue": color = Color.blue; return true;
                    case "white": color = Color.white; return true;
                    case "black": color = Color.black; return true;
                    case "yellow": color = new Color(1f, 1f, 0f, 1f); return true;
                    case "cyan": case "aqua": color = Color.cyan; return true;
                    case "magenta": case "fuchsia": color = Color.magenta; return true;
                    case "grey": case "gray": color = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f); return true;
                    case "orange": color = new Color(1f, 0.64705884f, 0f, 1f); return true;
                    default: return false;
                }
            }
            string hex = s.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                string wide = "";
                foreach (char ch in hex) wide += new string(ch, 2);
                hex = wide;
            }
            if (hex.Length != 6 && hex.Length != 8) return false;
            uint v;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }

    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    /// <summary>A colour ramp over 0..1: colour keys and alpha keys blended linearly. A new one is plain white.</summary>
    [Serializable]
    public class Gradient
    {
        GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])m_ColorKeys.Clone(); }
            set { m_ColorKeys = Sorted(value); }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
            set { m_AlphaKeys = Sorted(value); }
        }

        /// <summary>
        /// This stub has no mode property, so Evaluate always blends linearly between keys. Unity's
        /// Gradient also has a Fixed mode that holds each key's colour up to the next key, and that
        /// mode cannot be set here.
        /// </summary>
        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (m_ColorKeys.Length > 0)
            {
                int i = Find(m_ColorKeys.Length, k => m_ColorKeys[k].time, time);
                if (i < 0) c = m_ColorKeys[0].color;
                else if (i >= m_ColorKeys.Length - 1) c = m_ColorKeys[m_ColorKeys.Length - 1].color;
                else
                {
                    GradientColorKey a = m_ColorKeys[i], b = m_ColorKeys[i + 1];
                    c = Color.Lerp(a.color, b.color, Mathf.InverseLerp(a.time, b.time, time));
                }
            }
            float alpha = 1f;
            if (m_AlphaKeys.Length > 0)
            {
                int i = Find(m_AlphaKeys.Length, k => m_AlphaKeys[k].time, time);
                if (i < 0) alpha = m_AlphaKeys[0].alpha;
                else if (i >= m_AlphaKeys.Length - 1) alpha = m_AlphaKeys[m_AlphaKeys.Length - 1].alpha;
                else
                {
                    GradientAlphaKey a = m_AlphaKeys[i], b = m_AlphaKeys[i + 1];
                    alpha = Mathf.Lerp(a.alpha, b.alpha, Mathf.InverseLerp(a.time, b.time, time));
                }
            }
            c.a = alpha;
            return c;
        }

        /// <summary>The last key at or before time, or -1 when time is before the first key.</summary>
        static int Find(int count, Func<int, float> timeOf, float time)
        {
            int found = -1;
            for (int k = 0; k < count; k++) if (timeOf(k) <= time) found = k;
            return found;
        }

        static GradientColorKey[] Sorted(GradientColorKey[] keys)
        {
            GradientColorKey[] copy = keys == null ? new GradientColorKey[0] : (GradientColorKey[])keys.Clone();
            Array.Sort(copy, (p, q) => p.time.CompareTo(q.time));
            return copy;
        }

        static GradientAlphaKey[] Sorted(GradientAlphaKey[] keys)
        {
            GradientAlphaKey[] copy = keys == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])keys.Clone();
            Array.Sort(copy, (p, q) => p.time.CompareTo(q.time));
            return copy;
        }
    }
}
