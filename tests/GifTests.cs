/*
 * Exercises the GIF player component and its decoder against a tiny two-frame file written to the
 * temp folder. Time is driven through Engine.Tick and Engine.RunFrames, so frame changes can be
 * checked at exact instants. The player test walks one component through looping, a non-looping
 * stop, Clear, replay and an unreadable file. Each of those steps depends on the state the earlier
 * one leaves. A second test checks the file helpers on a plain path, a file URL, an empty file, a
 * missing file and an http URL.
 */
using System.IO;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class GifTests
    {
        /// <summary>
        /// Each test starts from a reset engine, so objects and elapsed time from other tests do
        /// not carry over.
        /// </summary>
        public GifTests() => Engine.Reset();

        // A 1x1 GIF89a of two frames, 0.1 s each: palette index 0 (red), then 1 (blue).
        static string WriteGif()
        {
            // The same temp path is rewritten on every call, so repeated calls yield identical
            // bytes and a path that can be set again.
            var path = Path.Combine(Path.GetTempPath(), "issue17_a.gif");
            File.WriteAllBytes(path, new byte[]
            {
                (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a', 1, 0, 1, 0, 0x80, 0, 0,
                0xFF, 0, 0, 0, 0, 0xFF,
                0x21, 0xF9, 4, 0, 10, 0, 0, 0, 0x2C, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x44, 0x01, 0,
                0x21, 0xF9, 4, 0, 10, 0, 0, 0, 0x2C, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x4C, 0x01, 0,
                0x3B
            });
            return path;
        }

        [Fact]
        public void PlayerShowsFramesAtFpsAndLoopsOrStops()
        {
            var go = new GameObject("gif");
            var image = go.AddComponent<Image>();
            var player = go.AddComponent<ImageExtendGifPlayer>();
            player.Fps = 10;
            player.SetGifPath(WriteGif());
            // Half a frame at 10 fps already shows frame 0, whose sprite is named after the file
            // with the frame index appended.
            Engine.Tick(0.05f);
            Assert.Equal("issue17_a_0", image.sprite.name);
            Assert.Equal(Color.red, image.sprite.texture.GetPixel(0, 0));
            Engine.Tick(0.1f);
            Assert.Equal(Color.blue, image.sprite.texture.GetPixel(0, 0));
            // Loop is still on here, so 0.25 s in total passes both frames and wraps back to frame
            // 0.
            Engine.Tick(0.1f);
            Assert.Equal("issue17_a_0", image.sprite.name);

            player.Loop = false;
            // With Loop off, reaching the last frame keeps it on screen and disables the
            // component, so later frames change nothing.
            Engine.Tick(0.1f);
            Assert.Equal("issue17_a_1", image.sprite.name);
            Assert.False(player.enabled);
            Engine.RunFrames(5, 0.1f);
            Assert.Equal("issue17_a_1", image.sprite.name);
            player.Clear();
            Assert.Null(image.sprite);
            // PlayGif after Clear replays the same path from frame 0.
            player.PlayGif();
            Engine.Tick(0.05f);
            Assert.Equal("issue17_a_0", image.sprite.name);
            // A file that is not a GIF stops the player.
            var bad = Path.Combine(Path.GetTempPath(), "issue25_bad.gif");
            File.WriteAllBytes(bad, new byte[] { 1, 2, 3 });
            player.SetGifPath(bad);
            Engine.Tick(0.05f);
            Assert.False(player.enabled);
            // Without Loop a tick that passes the last frame still ends on it, and a new GIF or a
            // replay starts from the first frame.
            player.SetGifPath(WriteGif());
            Engine.Tick(0.05f);
            // At 10 fps, the 0.65 s in total runs well past the last frame, yet the player must
            // land on frame 1 rather than wrap or overshoot.
            Engine.RunFrames(3, 0.2f);
            Assert.Equal(("issue17_a_1", false), (image.sprite.name, player.enabled));
            player.PlayGif();
            Engine.Tick(0.05f);
            Assert.Equal("issue17_a_0", image.sprite.name);

            // The decoder also keeps each frame's delay, and data that is not a GIF gives no frames.
            Assert.Equal(0.1f, GifProtocol.GetFrames(File.ReadAllBytes(WriteGif()), "x.gif")[1].DelaySecond, 3);
            Assert.Empty(GifProtocol.GetFrames(new byte[] { 1, 2, 3 }, "x.gif"));
        }

        [Fact]
        public void FileUtilReadsPathsAndFileUrlsOnly()
        {
            var path = WriteGif();
            Assert.Equal(File.ReadAllBytes(path), FileUtil.GetBytes("file://" + path));
            // 66 is the length of the byte array that WriteGif writes, read both as a length and
            // as a stream.
            Assert.Equal(66, FileUtil.GetLength(path));
            Assert.Equal(66, FileUtil.GetStream(path).Length);
            Assert.True(FileUtil.DoesExist(path));

            var empty = Path.Combine(Path.GetTempPath(), "issue17_empty.gif");
            File.WriteAllBytes(empty, new byte[0]);
            // An empty file counts as not existing and yields no stream. A missing file yields
            // null bytes, and an http URL gives length 0.
            Assert.False(FileUtil.DoesExist(empty));
            Assert.Null(FileUtil.GetStream(empty));
            Assert.Null(FileUtil.GetBytes(path + ".missing"));
            Assert.Equal(0, FileUtil.GetLength("http://localhost/a.gif"));
        }
    }
}
