using System.Collections.Generic;
using System.IO;
using Sdcb.SimdCodecs.Abstractions;
using Sdcb.SimdCodecs.Gif;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Turns a GIF's bytes into its frames, each the whole canvas as a viewer shows it (earlier
    /// frames composited in), with the frame's delay in seconds.
    /// </summary>
    public static class GifProtocol
    {
        /// <summary>
        /// Data that is not a GIF gives no frames. The sprites are named after the file, e.g.
        /// "a_0", "a_1" for a.gif.
        /// </summary>
        public static List<UnityFrame> GetFrames(byte[] data, string path)
        {
            List<UnityFrame> frames = new List<UnityFrame>();
            IImageFrameReader reader;
            if (data == null || !GifImageDecoder.TryOpenFrames(data, out reader))
                return frames;

            string name = Path.GetFileNameWithoutExtension(path);
            using (reader)
            {
                for (int i = 0; i < reader.FrameCount; i++)
                {
                    IDecodedImage image;
                    if (!reader.TryDecodeFrame(i, out image, null, default))
                        break;

                    ImageFrameInfo info;
                    reader.TryGetFrameInfo(i, out info);
                    using (image)
                    {
                        Sprite sprite = CreateSprite(image.ToRgba8(), image.Width, image.Height);
                        sprite.name = name + "_" + i;
                        frames.Add(new UnityFrame(sprite, (float)(info.Duration?.TotalSeconds ?? 0)));
                    }
                }
            }
            return frames;
        }

        private static Sprite CreateSprite(byte[] rgba, int width, int height)
        {
            // GIF rows run top down, texture rows bottom up.
            Color[] colors = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    colors[y * width + x] = new Color32(rgba[i], rgba[i + 1], rgba[i + 2], rgba[i + 3]);
                }
            }
            Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            texture.SetPixels(colors);
            texture.Apply();
            return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        }
    }
}
