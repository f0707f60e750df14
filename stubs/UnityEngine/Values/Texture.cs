// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Holds a width x height Color buffer, allocated on the first write; no image decoding.
    public class Texture2D : Texture
    {
        private static Texture2D _whiteTexture;

        [NonSerialized] private Color[] _pixels;
        private Color _fill;
        private int _width;
        private int _height;

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.ARGB32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture dimensions must not be negative");
            }
            _width = width;
            _height = height;
            _fill = Color.clear;
        }

        public static Texture2D whiteTexture
        {
            get
            {
                if (_whiteTexture == null)
                {
                    _whiteTexture = new Texture2D(4, 4);
                    _whiteTexture._fill = Color.white;
                    _whiteTexture.name = "UnityWhite";
                }
                return _whiteTexture;
            }
        }

        public override int width
        {
            get => _width;
            set => throw new NotSupportedException("Texture2D.width is read-only; use Resize");
        }

        public override int height
        {
            get => _height;
            set => throw new NotSupportedException("Texture2D.height is read-only; use Resize");
        }

        public bool Resize(int width, int height)
        {
            if (width < 0 || height < 0)
            {
                return false;
            }
            _width = width;
            _height = height;
            _pixels = null;
            _fill = Color.clear;
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            if (_width == 0 || _height == 0)
            {
                return Color.clear;
            }
            if (_pixels == null)
            {
                return _fill;
            }
            // Out-of-range coordinates are always clamped to the edge here. Unity clamps or
            // repeats them according to the texture's wrap mode, and that mode is repeat by
            // default.
            x = Mathf.Clamp(x, 0, _width - 1);
            y = Mathf.Clamp(y, 0, _height - 1);
            return _pixels[y * _width + x];
        }

        // Row by row from the bottom-left pixel; the array holds width x height colours.
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != _width * _height)
            {
                throw new ArgumentException("SetPixels needs width x height colours");
            }
            Array.Copy(colors, Pixels(), colors.Length);
        }

        /// <summary>
        /// Does nothing in this stub. Unity's Apply uploads pixel changes to the GPU, whereas here
        /// GetPixel sees what SetPixels or ReadPixels wrote at once, without a call to Apply.
        /// </summary>
        public void Apply()
        {
        }

        // Copies from the host screen (Engine.ScreenPixels, origin bottom-left), clipped to the screen and the texture.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sx = Mathf.FloorToInt(source.x);
            int sy = Mathf.FloorToInt(source.y);
            int w = Mathf.FloorToInt(source.width);
            int h = Mathf.FloorToInt(source.height);
            int screenW = Engine.ScreenWidth;
            int screenH = Engine.ScreenHeight;
            Func<int, int, Color> screen = Engine.ScreenPixels;
            Color[] pixels = Pixels();
            for (int j = 0; j < h; j++)
            {
                int y = sy + j;
                int ty = destY + j;
                if (y < 0 || y >= screenH || ty < 0 || ty >= _height)
                {
                    continue;
                }
                for (int i = 0; i < w; i++)
                {
                    int x = sx + i;
                    int tx = destX + i;
                    if (x < 0 || x >= screenW || tx < 0 || tx >= _width)
                    {
                        continue;
                    }
                    pixels[ty * _width + tx] = screen != null ? screen(x, y) : Color.black;
                }
            }
        }

        // Reads only the image size from a PNG (IHDR), JPEG (SOF) or GIF header; pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            if (!TryReadImageSize(data, out int w, out int h))
            {
                return false;
            }
            Resize(w, h);
            return true;
        }

        private Color[] Pixels()
        {
            if (_pixels == null)
            {
                _pixels = new Color[_width * _height];
                if (_fill != Color.clear)
                {
                    Array.Fill(_pixels, _fill);
                }
            }
            return _pixels;
        }

        internal static bool TryReadImageSize(byte[] d, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (d == null)
            {
                return false;
            }
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47
                && d[12] == (byte)'I' && d[13] == (byte)'H' && d[14] == (byte)'D' && d[15] == (byte)'R')
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return width > 0 && height > 0;
            }
            if (d.Length >= 10 && d[0] == (byte)'G' && d[1] == (byte)'I' && d[2] == (byte)'F' && d[3] == (byte)'8')
            {
                width = d[6] | (d[7] << 8);
                height = d[8] | (d[9] << 8);
                return width > 0 && height > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 1 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        return false;
                    }
                    while (i < d.Length && d[i] == 0xFF)
                    {
                        i++;
                    }
                    if (i >= d.Length)
                    {
                        return false;
                    }
                    int marker = d[i++];
                    if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                    {
                        continue;
                    }
                    if (marker == 0xD9 || marker == 0xDA || i + 1 >= d.Length)
                    {
                        return false;
                    }
                    int length = (d[i] << 8) | d[i + 1];
                    bool isSof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (isSof)
                    {
                        if (i + 6 >= d.Length)
                        {
                            return false;
                        }
                        height = (d[i + 3] << 8) | d[i + 4];
                        width = (d[i + 5] << 8) | d[i + 6];
                        return width > 0 && height > 0;
                    }
                    i += length;
                }
            }
            return false;
        }
    }
}
