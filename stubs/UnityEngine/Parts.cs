// Stand-in for Unity's renderer, audio, UI and device parts. Nothing is drawn or played: each part
// keeps what is set on it so that it reads back, a screen capture is a blank texture of the
// screen's size, and ReplayKit (iOS screen recording) prints what it is asked to do.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Shader
    {
        public string name;

        /// <summary>
        /// Unity returns null for a shader name it cannot find; this stub always returns a new
        /// Shader with the given name, so a lookup never fails.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material
    {
        public Shader shader;
        Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float) v : 0; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public Color GetColor(string name) { return values.TryGetValue(name, out object v) ? (Color) v : default(Color); }
        public void SetTextureOffset(string name, Vector2 value) { values[name] = value; }
        public Vector2 GetTextureOffset(string name) { return values.TryGetValue(name, out object v) ? (Vector2) v : default(Vector2); }
    }

    public class RenderTexture
    {
    }

    public static class Graphics
    {
        /// <summary>
        /// The material of the last blit, null for a plain copy: what a person running the host can
        /// read back, as nothing is drawn.
        /// </summary>
        public static Material lastMaterial;

        public static void Blit(RenderTexture source, RenderTexture destination)
        {
            lastMaterial = null;
        }

        public static void Blit(RenderTexture source, RenderTexture destination, Material material)
        {
            lastMaterial = material;
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// The text of the last label drawn, as nothing is drawn.
        /// </summary>
        public static string lastLabel;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            lastLabel = text;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        Material instance;

        /// <summary>
        /// The renderer's own copy of its material, made on first use.
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material(Shader.Find("Standard"));
                }
                return instance;
            }
        }
    }

    public class Camera : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        float startTime = Time.time;

        /// <summary>
        /// Only the time since the component was made is checked against duration; Unity's IsAlive
        /// reports whether the system still has live particles or will emit more.
        /// </summary>
        public bool IsAlive()
        {
            return Time.time < startTime + duration;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        HashSet<string> triggers = new HashSet<string>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
        /// <summary>
        /// A trigger stays set for good and reads true through GetBool; Unity clears a trigger once
        /// a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public bool GetBool(string name) { return triggers.Contains(name); }
    }

    public class AudioClip
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }

        /// <summary>
        /// This stub does nothing here; Unity makes a temporary object with an AudioSource that
        /// plays the clip at that position and is then destroyed.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class Texture2D
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// A PNG of the texture: 8-bit RGBA, every pixel blank.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row);
                }
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = new byte[data.Length + 4];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture()
        {
            return new Texture2D(Screen.width, Screen.height);
        }
    }

    public class Sprite
    {
        public Texture2D texture;

        /// <summary>
        /// The rect and pivot are ignored, unlike Unity, which cuts the sprite from that part of
        /// the texture and places it around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
        public Color color = Color.white;
        public Material material = new Material(Shader.Find("UI/Default"));
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.iOS
{
    public static class ReplayKit
    {
        internal static bool recording;
        internal static float stoppedAt = -1;

        /// <summary>
        /// This is fixed at true here; in Unity it depends on whether the device can record its
        /// screen.
        /// </summary>
        public static bool supported { get { return true; } }
        public static bool isRecording { get { return recording; } }

        /// <summary>
        /// The video of a stopped recording is ready from the frame after the stop.
        /// </summary>
        public static bool recordingAvailable
        {
            get { return !isRecording && stoppedAt >= 0 && Time.realtimeSinceStartup > stoppedAt; }
        }

        public static void StartRecording(bool enableMicrophone)
        {
            Console.WriteLine("ReplayKit.StartRecording microphone=" + enableMicrophone);
            recording = true;
            stoppedAt = -1;
        }

        public static void StopRecording()
        {
            Console.WriteLine("ReplayKit.StopRecording");
            if (recording)
            {
                recording = false;
                stoppedAt = Time.realtimeSinceStartup;
            }
        }

        public static void Discard()
        {
            Console.WriteLine("ReplayKit.Discard");
            stoppedAt = -1;
        }

        public static void Preview()
        {
            Console.WriteLine("ReplayKit.Preview");
        }
    }
}
