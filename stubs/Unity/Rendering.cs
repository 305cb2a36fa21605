// Stand-in for the Unity engine (not the engine): textures with real image decoding and JPEG
// encoding, sprites, sprite renderers, an animator that keeps the state it plays, an audio source.
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        private byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary> Decodes a PNG or JPEG and takes its size; false, and unchanged, if it can't. </summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;

            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (System.Exception)
            {
                return false;
            }

            width = image.Width;
            height = image.Height;
            pixels = image.Data;
            return true;
        }

        public void Apply()
        {
        }

        public byte[] EncodeToJPG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
                return stream.ToArray();
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Component
    {
        [SerializeField] private Sprite m_Sprite;

        public bool enabled = true;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class Animator : Behaviour
    {
        /// <summary> The state last played; the clips themselves are art. </summary>
        public string PlayedState { get; private set; }

        public void Play(string stateName)
        {
            PlayedState = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
    }
}
