// Stands in for the Unity engine's textures, materials, camera, renderers, particles, physics and the audio device (plays are recorded and printed).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] png;
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        Color[] Pixels { get { if (pixels == null || pixels.Length != width * height) pixels = new Color[width * height]; return pixels; } }
        /// <summary>
        /// Coordinates outside the texture are dropped here; Unity clamps or repeats them according
        /// to the texture's wrap mode.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) { Pixels[y * width + x] = color; png = null; } }
        // Applying encodes the pixels, as an upload would fix them.
        public void Apply() { png = Encode(); }

        // Reads the size from a PNG or JPEG header; false (texture unchanged) for other data.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BE(data, 16); height = BE(data, 20); png = data;
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    int marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (data[i + 5] << 8) | data[i + 6]; width = (data[i + 7] << 8) | data[i + 8]; png = null;
                        return true;
                    }
                    i += 2 + ((data[i + 2] << 8) | data[i + 3]);
                }
            }
            return false;
        }
        static int BE(byte[] d, int o) { return (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]; }

        // The loaded or applied PNG, else the pixels (transparent unless set) as an RGBA PNG.
        public byte[] EncodeToPNG()
        {
            if (png != null && BE(png, 16) == width && BE(png, 20) == height) return png;
            return Encode();
        }
        byte[] Encode()
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            byte[] ihdr = new byte[13];
            Put(ihdr, 0, width); Put(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(ms, "IHDR", ihdr);
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                Color[] px = Pixels;
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color c = px[y * width + x];
                        row[1 + x * 4] = B(c.r); row[2 + x * 4] = B(c.g); row[3 + x * 4] = B(c.b); row[4 + x * 4] = B(c.a);
                    }
                    z.Write(row);
                }
            }
            Chunk(ms, "IDAT", raw.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }
        static byte B(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255); }
        static void Put(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Put(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] c = new byte[4];
            Put(c, 0, (int)~crc);
            s.Write(c);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a shader here; Unity's Find returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Material(Shader shader) { name = shader == null ? "" : shader.name; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The size starts at 1 here; a new Unity camera starts at 5.
        /// </summary>
        public float orthographicSize { get; set; } = 1f;
    }

    public class Renderer : Component { }

    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
    }

    // Particles are not simulated: a system plays when it comes alive, emits for a second and is alive for one particle lifetime (a second) after.
    public class ParticleSystem : Component
    {
        const double Duration = 1, Lifetime = 1;
        public bool loop { get; set; }
        public bool enableEmission { get; set; } = true;
        bool playing;
        double start;

        internal override void Activated() { Play(false); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren)) { p.playing = true; p.start = Player.time; }
        }
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                double end = p.playing ? (p.loop && p.enableEmission ? double.PositiveInfinity : p.start + Duration) : double.NegativeInfinity;
                if (Player.time < end + Lifetime) return true;
            }
            return false;
        }
        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
    }

    public class ParticleEmitter : Component { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // The audio device: each play is printed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        bool playing;
        double start;

        public bool isPlaying { get { return playing && (loop || clip == null || Player.time - start < clip.length); } }
        public void Play()
        {
            playing = true; start = Player.time;
            Record(clip);
        }
        public void Stop() { playing = false; }
        /// <summary>
        /// volumeScale and volume are ignored here, since nothing is mixed; Unity scales the
        /// one-shot's loudness by both.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { Record(c); }
        void Record(AudioClip c)
        {
            Player.Log.WriteLine("AUDIO play " + (c == null ? "(none)" : c.name));
        }
    }
}
