// Stands in for the Unity engine, which can't run here: animation, sound and textures. Nothing
// sounds or renders; a sound prints a line instead.
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, (float time, string method)[]> clips = new Dictionary<string, (float, string)[]>();

        /// <summary>The scene gives a trigger its clip as animation events, each a time and a method.</summary>
        public void AddClip(string trigger, params (float time, string method)[] events) => clips[trigger] = events;

        /// <summary>No clip here hangs on a bool.</summary>
        public void SetBool(string name, bool value)
        {
        }

        /// <summary>Each event calls its method on the MonoBehaviours of this object when its time comes.</summary>
        public void SetTrigger(string name)
        {
            if (!clips.TryGetValue(name, out var events))
                return;
            foreach (var e in events)
            {
                EngineLoop.Schedule(e.time, gameObject, () =>
                {
                    foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                        behaviour.Call(e.method);
                });
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => Sound("plays");
        public void UnPause() => Sound("resumes");
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;

        void Sound(string what)
        {
            isPlaying = true;
            Console.WriteLine(FormattableString.Invariant($"[audio] {name} {what} at volume {volume}"));
        }
    }

    /// <summary>Nothing renders into it here, so its pixels stay blank.</summary>
    public class RenderTexture : Object
    {
        public static RenderTexture active;
        internal readonly byte[] pixels;

        public RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public int width { get; }
        public int height { get; }
    }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>Copies the source rectangle of the active RenderTexture to x, y.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int row = 0; row < (int)source.height; row++)
                Array.Copy(from.pixels, (((int)source.y + row) * from.width + (int)source.x) * 4, pixels, ((destY + row) * width + destX) * 4, (int)source.width * 4);
        }

        /// <summary>There is no graphics card to upload to.</summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using var png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }
}
