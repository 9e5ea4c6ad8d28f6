// Stand-in for the Unity engine, which is not rebuilt here: only the members that PortraitAPI, its example and its tests call.
// Resources.Load reads the files of the Resources folder beside the running program; PNG files are decoded with StbImageSharp.
using StbImageSharp;
using System;
using System.IO;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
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

        public static bool operator ==(Color left, Color right) => left.r == right.r && left.g == right.g && left.b == right.b && left.a == right.a;

        public static bool operator !=(Color left, Color right) => !(left == right);
    }
#pragma warning restore CS0660, CS0661

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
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
    }

    public class Texture2D
    {
        readonly Color[,] pixels;

        public Texture2D(int width, int height)
        {
            pixels = new Color[width, height];
        }

        public int width => pixels.GetLength(0);

        public int height => pixels.GetLength(1);

        /// <summary>(0, 0) is the bottom-left pixel.</summary>
        public Color GetPixel(int x, int y) => pixels[x, y];

        public void SetPixel(int x, int y, Color color) => pixels[x, y] = color;
    }

    public class Sprite
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rect and pivot are ignored here, unlike Unity, where the rect picks the part of the
        /// texture the sprite shows.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class TextAsset
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>Loads Resources/path.json as a TextAsset, or Resources/path.png as a Sprite.</summary>
        public static T Load<T>(string path) where T : class
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset))
            {
                // A missing file throws here, unlike Unity, which returns null.
                return new TextAsset(File.ReadAllText(file + ".json")) as T;
            }
            ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file + ".png"), ColorComponents.RedGreenBlueAlpha);
            Texture2D texture = new Texture2D(image.Width, image.Height);
            for (int i = 0; i < image.Width * image.Height; i++)
            {
                // PNG rows run from the top, Unity's from the bottom.
                texture.SetPixel(i % image.Width, image.Height - 1 - i / image.Width,
                    new Color(image.Data[4 * i] / 255f, image.Data[4 * i + 1] / 255f, image.Data[4 * i + 2] / 255f, image.Data[4 * i + 3] / 255f));
            }
            return Sprite.Create(texture, new Rect(0, 0, image.Width, image.Height), new Vector2(0.5f, 0.5f)) as T;
        }
    }
}
