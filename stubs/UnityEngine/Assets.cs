// Stand-in for the Unity engine: asset types (Texture2D with real PNG output, RenderTexture, Sprite,
// TextAsset, AudioClip). Nothing is rendered or played.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture {
        byte[] _rgba;   // 4 bytes a pixel, bottom row first; null = clear

        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
            base.width = width;
            base.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }
        public override int width { get { return base.width; } set { throw new NotSupportedException("Texture2D width is read-only"); } }
        public override int height { get { return base.height; } set { throw new NotSupportedException("Texture2D height is read-only"); } }

        byte[] Pixels { get { return _rgba ?? (_rgba = new byte[width * height * 4]); } }

        public void SetPixel(int x, int y, Color color) {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            int i = (y * width + x) * 4;
            byte[] p = Pixels;
            p[i] = To8(color.r); p[i + 1] = To8(color.g); p[i + 2] = To8(color.b); p[i + 3] = To8(color.a);
        }
        static byte To8(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }

        // Nothing is rendered, so the pixels read are the opaque black of an empty frame.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) {
            // The source position and RenderTexture.active are ignored here; Unity copies the
            // pixels from the active render target.
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }

        /// <summary>
        /// Only the size is read from a PNG or JPEG header and the pixels are left clear; Unity
        /// decodes the image into the texture.
        /// </summary>
        public bool LoadImage(byte[] data) {
            if (!ReadSize(data, out int w, out int h)) return false;
            Blank(w, h);
            return true;
        }

        internal void Blank(int w, int h) {
            base.width = w;
            base.height = h;
            _rgba = null;
        }

        // Width and height from a PNG or JPEG header.
        static bool ReadSize(byte[] d, out int w, out int h) {
            w = h = 0;
            if (d == null) return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int i = 2;
            while (i + 9 < d.Length) {
                if (d[i] != 0xFF) { i++; continue; }
                int marker = d[i + 1];
                int length = (d[i + 2] << 8) | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
                    h = (d[i + 5] << 8) | d[i + 6];
                    w = (d[i + 7] << 8) | d[i + 8];
                    return w > 0 && h > 0;
                }
                i += 2 + length;
            }
            return false;
        }

        public byte[] EncodeToPNG() {
            bool rgb = format == TextureFormat.RGB24;
            int channels = rgb ? 3 : 4;
            MemoryStream raw = new MemoryStream();
            byte[] p = Pixels;
            for (int y = height - 1; y >= 0; y--) {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) raw.Write(p, (y * width + x) * 4, channels);
            }
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(rgb ? 2 : 6);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data) {
            byte[] head = new byte[8];
            WriteInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
            foreach (byte b in data) crc = Crc(crc, b);
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte b) {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }

    public class RenderTexture : Texture {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }

        public RenderTexture(int width, int height, int depth) {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public sealed class Sprite : Object {
        internal Sprite() { rect = new Rect(0, 0, 2, 2); pivot = new Vector2(1, 1); pixelsPerUnit = 100f; }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class TextAsset : Object {
        readonly byte[] _bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }

        public string text {
            get {
                int bom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, bom, _bytes.Length - bom);
            }
        }
        public override string ToString() { return text; }
    }

    public sealed class AudioClip : Object {
        AudioClip() { }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        /// <summary>
        /// Holds only the counts given; stream is ignored and there is no sample data, unlike
        /// Unity, where a clip holds samples.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }
}
