/*
 * Uses a screen whose pixel at (x, y) has red x/2000 and green y/2000, so each sampled color shows
 * the coordinates it came from. After a click, the sucker samples a block around the mouse each
 * frame and raises color and sprite events until a mouse press stops it.
 */
using System.Collections.Generic;
using MeldeLor.UI;
using MeldeLor.UI.Creator.Creator;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace MeldeLor.Tests
{
    public class ColorSuckerTests
    {
        public ColorSuckerTests() => Engine.Reset();

        [Fact]
        public void ClickSamplesAroundTheMouseEachFrameUntilAPress()
        {
            Engine.ScreenPixels = (x, y) => new Color(x / 2000f, y / 2000f, 0, 1);
            var go = new ColorSuckerCreator().Create();
            var sucker = go.GetComponent<ColorSucker>();
            sucker.ColorScreenSize = new Vector2(10, 10);
            var colors = new List<Color>();
            var sprites = new List<Sprite>();
            sucker.OnColorValueChanged.AddListener(colors.Add);
            sucker.OnScreenShotsSpriteChanged.AddListener(sprites.Add);
            Engine.SetMousePosition(new Vector2(500, 300));
            Engine.RunFrames(1);
            Assert.Empty(colors);

            Assert.Contains(Pointer.RaycastAll(Pointer.CenterOf(go)), hit => hit.gameObject == go);
            Pointer.Click(go);
            Engine.RunFrames(1);
            // The sprite's first pixel shows the block starts 5 below the mouse at (495, 295), and
            // the color is read 6 further in, at (501, 301).
            Assert.Equal(new Color(501 / 2000f, 301 / 2000f, 0, 1), sucker.Color);
            Assert.Equal(new[] { sucker.Color }, colors);
            Assert.Equal(new Vector2(10, 10), sprites[0].rect.size);
            Assert.Equal(new Color(495 / 2000f, 295 / 2000f, 0, 1), sprites[0].texture.GetPixel(0, 0));

            // The block stays on screen.
            Engine.SetMousePosition(new Vector2(2, 1079));
            Engine.RunFrames(1);
            // Near the corner the block moves inside the screen, with its x start at 0 instead of
            // -3 and its y start at 1070, so the color reads (6, 1076).
            Assert.Equal(new Color(6 / 2000f, 1076 / 2000f, 0, 1), colors[1]);

            Engine.PressMouse(0);
            Engine.RunFrames(3);
            // After the press, no further events arrive during three frames.
            Assert.Equal(2, colors.Count);
            Assert.Equal(2, sprites.Count);
        }
    }
}
