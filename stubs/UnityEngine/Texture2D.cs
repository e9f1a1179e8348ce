// Stand-in for the Unity engine (a host that is not rebuilt): textures. Texture2D decodes JPEG and
// PNG files (StbImageSharp) and keeps 8-bit channels, rows from the bottom up as Unity does.
using System;
using StbImageSharp;

namespace UnityEngine {
    /// <summary>
    /// Only two of Unity's many formats are declared here; their values match Unity's.
    /// </summary>
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public enum TextureWrapMode { Repeat, Clamp }

    public enum CubemapFace { PositiveX, NegativeX, PositiveY, NegativeY, PositiveZ, NegativeZ }

    public class Texture : Object {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
        public uint updateCount { get; protected set; }

        internal static byte[] ToBytes(Color[] colors) {
            byte[] bytes = new byte[colors.Length * 4];
            for (int i = 0; i < colors.Length; i++) {
                bytes[i * 4] = ToByte(colors[i].r);
                bytes[i * 4 + 1] = ToByte(colors[i].g);
                bytes[i * 4 + 2] = ToByte(colors[i].b);
                bytes[i * 4 + 3] = ToByte(colors[i].a);
            }
            return bytes;
        }

        private static byte ToByte(float value) {
            return (byte)Math.Round(Mathf.Clamp(value, 0f, 1f) * 255f);
        }

        internal static Color ToColor(byte[] bytes, int pixel) {
            return new Color(bytes[pixel * 4] / 255f, bytes[pixel * 4 + 1] / 255f, bytes[pixel * 4 + 2] / 255f, bytes[pixel * 4 + 3] / 255f);
        }
    }

    public class Texture2D : Texture {
        private byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
        }

        /// <summary>
        /// The format and mipChain arguments are ignored: four 8-bit channels are always kept,
        /// whereas Unity stores the format it is given.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
            this.width = width;
            this.height = height;
        }

        private byte[] Pixels {
            get { return pixels ?? (pixels = new byte[width * height * 4]); }
        }

        /// <summary>Decodes a JPEG or PNG file and takes its size; false if it can't be decoded.</summary>
        public bool LoadImage(byte[] data) {
            ImageResult image;
            try {
                // StbImageSharp also decodes BMP, TGA, GIF and more, which Unity's LoadImage
                // refuses.
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            } catch (Exception) {
                return false;
            }
            width = image.Width;
            height = image.Height;
            pixels = new byte[width * height * 4];
            int row = width * 4;
            for (int y = 0; y < height; y++)
                Array.Copy(image.Data, (height - 1 - y) * row, pixels, y * row, row);
            return true;
        }

        public Color[] GetPixels() {
            return GetPixels(0, 0, width, height);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
            if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("Texture rectangle is out of bounds");
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    block[j * blockWidth + i] = ToColor(Pixels, (y + j) * width + x + i);
            return block;
        }

        public Color GetPixel(int x, int y) {
            // Unity clamps or repeats out-of-range coordinates by wrapMode; here an x past the
            // width reads the next row, and an index outside the pixel array throws.
            return ToColor(Pixels, y * width + x);
        }
    }

    public class Cubemap : Texture {
        private readonly byte[][] faces = new byte[6][];

        public Cubemap(int width, TextureFormat textureFormat, bool mipChain) {
            this.width = width;
            height = width;
        }

        public void SetPixels(Color[] colors, CubemapFace face) {
            if (colors.Length != width * width)
                throw new ArgumentException("SetPixels: the array holds " + colors.Length + " pixels, the face " + width * width);
            faces[(int)face] = ToBytes(colors);
        }

        public Color GetPixel(CubemapFace face, int x, int y) {
            byte[] pixels = faces[(int)face];
            return pixels == null ? new Color(0f, 0f, 0f, 0f) : ToColor(pixels, y * width + x);
        }

        /// <summary>Counts the uploads, as Texture.updateCount does.</summary>
        public void Apply() {
            updateCount++;
        }
    }

    public class Sprite : Object {
        public Texture2D texture { get; internal set; }
    }
}
