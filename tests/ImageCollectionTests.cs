/*
 * Drives the image gallery built by its creator through its next and previous buttons, using tiny
 * PNG files whose sizes identify which one is shown. The first test covers moving past the ends,
 * an unreadable path, removal, clearing, and the preserve-aspect switch. The second adds images in
 * batches and removes ones at and away from the shown position. It also checks that a sprite
 * replaced by navigation is destroyed along with its texture. Each step relies on the position
 * left by the one before.
 */
using System.Collections.Generic;
using System.IO;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class ImageCollectionTests
    {
        /// <summary>
        /// The engine is reset so that objects and clicks from other tests do not affect the
        /// gallery built here.
        /// </summary>
        public ImageCollectionTests() => Engine.Reset();

        // A PNG file whose header gives its size; the size tells which image is shown.
        static string Png(string name, byte width, byte height)
        {
            var path = Path.Combine(Path.GetTempPath(), "issue17_" + name + ".png");
            // Only the width and height bytes vary between calls, so sprite size alone tells the
            // images apart.
            File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, width, 0, 0, 0, height });
            return path;
        }

        [Fact]
        public void ImagesShowInTurnWithNextAndPreviousAndCanBeRemoved()
        {
            var go = new ImageCollectionCreator().Create();
            var image = go.GetComponent<Image>();
            var next = go.transform.Find("next").gameObject;
            var forward = go.transform.Find("forward").gameObject;
            var gallery = go.GetComponent<MeldeLor.UI.ImageCollection.ImageCollection>();
            // The gallery comes from its creator with preserveAspect already on.
            Assert.True(image.preserveAspect);

            gallery.AddImages(new List<string> { Png("a", 2, 3), Png("b", 4, 5), "missing.png" });
            // Adding images shows the first one at once.
            Assert.Equal(new Vector2(2, 3), image.sprite.rect.size);
            Pointer.Click(next);
            Assert.Equal(new Vector2(4, 5), image.sprite.rect.size);
            Pointer.Click(next);
            // The missing file yields no sprite instead of keeping the previous one.
            Assert.Null(image.sprite);
            Pointer.Click(next);
            Pointer.Click(forward);
            Pointer.Click(forward);
            Assert.Equal(new Vector2(2, 3), image.sprite.rect.size);
            Pointer.Click(forward);
            // From the first image, previous does not move to the missing last one, which would
            // show no sprite.
            Assert.Equal(new Vector2(2, 3), image.sprite.rect.size);

            // Removing indices 2 and then 1 leaves only the first image, so next keeps showing it.
            gallery.RemoveImage(2);
            gallery.RemoveImage(1);
            Pointer.Click(next);
            Assert.Equal(new Vector2(2, 3), image.sprite.rect.size);
            gallery.ClearAllImage();
            Assert.Null(image.sprite);
            // AddImage at index 0 in an empty gallery shows that image immediately.
            gallery.AddImage(0, Png("b", 4, 5));
            Assert.Equal(new Vector2(4, 5), image.sprite.rect.size);
            gallery.SetPreserveAsepct(false);
            Assert.False(image.preserveAspect);
        }

        [Fact]
        public void ImagesAddedLaterFollowAndAMiddleOneCanBeRemovedAndEachShownImageIsReleased()
        {
            var go = new ImageCollectionCreator().Create();
            var image = go.GetComponent<Image>();
            var next = go.transform.Find("next").gameObject;
            var forward = go.transform.Find("forward").gameObject;
            var gallery = go.GetComponent<MeldeLor.UI.ImageCollection.ImageCollection>();
            gallery.AddImages(new List<string> { Png("a", 2, 3) });
            gallery.AddImages(new List<string> { Png("b", 4, 5), Png("c", 6, 7) });
            var first = image.sprite;
            var texture = first.texture;
            // Removing b while a is shown puts c at index 1, so next goes to c.
            gallery.RemoveImage(1);
            Pointer.Click(next);
            // After a frame, the sprite and texture that were replaced compare equal to null, as
            // destroyed Unity objects do.
            Engine.RunFrames(1);
            Assert.Equal(new Vector2(6, 7), image.sprite.rect.size);
            Assert.True(first == null && texture == null);
            Pointer.Click(forward);
            Assert.Equal(new Vector2(2, 3), image.sprite.rect.size);

            // With the shown image removed, next shows the one after it and previous the one before.
            gallery.AddImages(new List<string> { Png("d", 8, 9), Png("e", 10, 11) });
            Pointer.Click(next);
            // Here c is shown and removed, leaving a, d, e, so next shows d, the image that
            // followed it.
            gallery.RemoveImage(1);
            Pointer.Click(next);
            Assert.Equal(new Vector2(8, 9), image.sprite.rect.size);
            // Now d is shown and removed, leaving a and e, so previous shows a and next then shows
            // e.
            gallery.RemoveImage(1);
            Pointer.Click(forward);
            Assert.Equal(new Vector2(2, 3), image.sprite.rect.size);
            Pointer.Click(next);
            Assert.Equal(new Vector2(10, 11), image.sprite.rect.size);
        }
    }
}
