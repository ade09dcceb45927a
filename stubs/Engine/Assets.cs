// Stand-in for the engine's asset types (Sprite, Texture2D, AudioClip, Material, Font, screen capture): blank assets that
// keep what is set on them. Missing art is a blank asset made through the parameterless constructor.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>A blank image of its size (nothing is drawn and no pixels are kept).</summary>
    public class Texture2D : Texture
    {
        public Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>A valid PNG of the texture's size, every pixel transparent black.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + 4 * width];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            var tail = new byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(tail, ~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
    }

    public class Material : Object
    {
        List<KeyValuePair<string, Vector2>> offsets = new List<KeyValuePair<string, Vector2>>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            offsets = new List<KeyValuePair<string, Vector2>>(source.offsets);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets.RemoveAll(p => p.Key == name);
            offsets.Add(new KeyValuePair<string, Vector2>(name, value));
        }

        public Vector2 GetTextureOffset(string name)
        {
            foreach (var p in offsets) if (p.Key == name) return p.Value;
            return Vector2.zero;
        }
    }

    /// <summary>What a font knows of one character at one size.</summary>
    public struct CharacterInfo
    {
        public int index;
        public int size;
        /// <summary>Horizontal distance to the next character, in pixels.</summary>
        public int advance;
    }

    public class Font : Object
    {
        public Font() { }

        /// <summary>There are no glyphs: every character advances half the font size, a plain text's average.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { index = ch, size = size, advance = (int)Math.Round(size * 0.5f) };
            return true;
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is drawn, so the screen is a blank texture of the screen's size.</summary>
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }
}
