/*
 * Exercises the rich text graphic and the RichInputField text box on a bare canvas that Engine
 * drives frame by frame: creation and skins, style edits written back into the markup, typing,
 * caret moves, validation, scrolling, mesh building, canvas scale, per-text defaults in the shared
 * tag parser and emoji placement. Each test starts from Engine.Reset and a new Canvas, and every
 * text or box is parented to that canvas, whose scale factor sets the text's pixels per unit. Many
 * asserts come only after RunFrames, because meshes, the scrollbar and emoji rects are refreshed
 * during a frame.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeLor.UI;
using RichText.Core;
using RichText.Core.Tags.OutlineTag;
using RichText.InputField;
using RichText.InputField.Validation;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using RichTextGraphic = RichText.Core.RichText;

namespace MeldeLor.Tests
{
    public class RichTextComponentTests
    {
        private readonly GameObject _canvas;

        public RichTextComponentTests()
        {
            Engine.Reset();
            _canvas = new GameObject("Canvas");
            _canvas.AddComponent<Canvas>();
        }

        // A 200x100 rich text on the canvas, with the given text.
        private RichTextGraphic NewText(string text)
        {
            var go = new GameObject("RichText");
            // Passing false keeps local values, so the size set below is in canvas units.
            go.transform.SetParent(_canvas.transform, false);
            var richText = new RichTextCreator().Create(go).GetComponent<RichTextGraphic>();
            richText.rectTransform.sizeDelta = new Vector2(200, 100);
            richText.Text = text;
            return richText;
        }

        [Fact]
        public void TextBoxCreatorBuildsTheBoxAndItsInputFieldStylesRangesOfTheText()
        {
            // CreateWithSkins applies TextBoxLocalSkinSuite; the sprite-swap names asserted below
            // come from that suite.
            var box = new TextBoxCreator().CreateWithSkins(new TextBoxLocalSkinSuite());
            box.transform.SetParent(_canvas.transform, false);
            Engine.RunFrames(1);
            var field = box.GetComponent<RichInputField>();
            var text = field.TextComponent;
            var placeholder = (RichTextGraphic)field.Placeholder;
            Assert.Same(box.transform.Find("Text").GetComponent<RichTextGraphic>(), text);
            Assert.Same(box.transform.Find("Placeholder").gameObject, placeholder.gameObject);
            Assert.Equal("请输入内容", placeholder.Text);
            Assert.Equal(new Color(0, 0, 0, 0.5f), placeholder.color);
            Assert.Equal(Color.black, text.color);
            // One frame built both meshes: five placeholder characters at four vertices each give
            // 20, and the empty text gives none.
            Assert.Equal(20, placeholder.LastMesh.currentVertCount);
            Assert.Equal(0, text.LastMesh.currentVertCount);
            Assert.Equal(Scrollbar.Direction.TopToBottom, field.verticalScrollbar.direction);
            Assert.Equal(RichInputField.ScrollbarVisibility.Permanent, field.verticalScrollbarVisibility);
            Assert.False(box.GetComponent<ContentSizeFitter>().enabled);
            Assert.Equal(Navigation.Mode.None, field.navigation.mode);
            Assert.Equal(Selectable.Transition.SpriteSwap, field.transition);
            Assert.Equal("文本区域_面板_纯色_normal", field.spriteState.highlightedSprite.name);
            Assert.Equal("文本区域_面板_纯色_disabled", field.spriteState.disabledSprite.name);

            text.Text = "hello world";
            var outline = new Outline { Color = Color.blue, Border = 1 };
            // Ranges are inclusive indices into the plain text "hello world": 0..4 is "hello" and
            // 6..10 is "world"; where ranges overlap, tags are closed and reopened so they nest,
            // as the expected markup shows.
            field.SetBold(0, 4);
            field.SetSize(1, 2, 20);
            field.SetHyperlink(3, 3, "u");
            field.SetUnderline(0, 1);
            field.SetColor(6, 10, Color.red);
            field.SetOutline(7, 8, outline);
            field.SetBgColor(10, 10, Color.green);
            field.SetItalic(6, 6);
            // Setting a style equal to the text's default writes no tag: neither the Arial font
            // nor black appears in the expected markup, yet GetFont over 0..10 still reports
            // Arial.
            field.SetFont(0, 0, "Arial");
            field.SetColor(0, 0, Color.black);
            Assert.Equal("<b><u>h<size=20>e</u>l</size><url=u>l</url>o</b> <color=FF0000FF><i>w</i><ol color=0000FFFF border=1>or</ol>l" +
                         "<bgcolor=00FF00FF>d</color></bgcolor>", text.Text);
            Assert.Equal(11, field.Length);
            Assert.True(field.GetBold(0, 4));
            // The range 0..5 takes in the space, which is not bold, so the query is false.
            Assert.False(field.GetBold(0, 5));
            Assert.Equal(20, field.GetSize(2, 2));
            Assert.Equal("u", field.GetHyperlink(3, 3));
            Assert.True(field.GetUnderline(0, 1));
            Assert.Equal(Color.red, field.GetColor(6, 10));
            Assert.Equal(outline, field.GetOutline(7, 8));
            Assert.Equal(Color.green, field.GetBgColor(10, 10));
            Assert.True(field.GetItalic(6, 6));
            Assert.Equal("Arial", field.GetFont(0, 10));

            Engine.RunFrames(1);
            var batches = text.CachedTextPopulator.Verts;
            // The vertex count equals the sum over all batches, so the mesh is just the batches
            // laid end to end.
            Assert.Equal(batches.Sum(b => b.Vertexs.size), text.LastMesh.currentVertCount);
            Assert.Equal(4, batches.Count);
            Assert.Contains(text.LastMesh.Vertices, v => (Color)v.color == Color.red);

            field.UnBold(0, 4);
            field.UnColor(6, 10);
            field.UnOutline(7, 8);
            // Index 11 is one past the last char, so the placeholder is appended, and Length
            // counts it as a single char: 12.
            field.AddVirtualChar(11, "0");
            Assert.False(field.GetBold(0, 4));
            Assert.Equal(Color.black, field.GetColor(6, 10));
            Assert.EndsWith("<ph info=0>0</ph>", text.Text);
            Assert.Equal(12, field.Length);
        }

        // A box from TextBoxCreator on the canvas, after its first frame.
        private RichInputField NewBox()
        {
            var box = new TextBoxCreator().Create();
            box.transform.SetParent(_canvas.transform, false);
            Engine.RunFrames(1);
            return box.GetComponent<RichInputField>();
        }

        /// <summary>
        /// Typed chars and the optional key both reach the field in the single frame run
        /// afterwards.
        /// </summary>
        private static void Type(string chars, KeyCode? key = null)
        {
            Engine.TypeText(chars);
            if (key.HasValue) Engine.PressKey(key.Value);
            Engine.RunFrames(1);
        }

        [Fact]
        public void SelectedTextBoxTakesTypedCharsAtTheCaretKeepingTheStylesAndHidesThePlaceholder()
        {
            var field = NewBox();
            var changes = new List<string>();
            field.onValueChanged.AddListener(changes.Add);
            // Before the box is selected, typed chars are ignored and the placeholder stays shown.
            Type("ab");
            Assert.Equal(string.Empty, field.text);
            Assert.True(field.Placeholder.enabled);

            Pointer.Click(field.gameObject);
            Type("ab");
            field.SetBold(0, 1);
            // SetBold covers both chars, LeftArrow moves the caret from 2 to 1 and X is inserted
            // inside the bold run, so it turns bold too; SetBold itself adds no entry to changes.
            Type(string.Empty, KeyCode.LeftArrow);
            Type("X");
            Assert.Equal("<b>aXb</b>", field.text);
            Assert.Equal(new[] { "a", "ab", "<b>aXb</b>" }, changes);
            Assert.Equal(2, field.caretPosition);
            Assert.False(field.Placeholder.enabled);

            // A press at the left of the first line puts the caret before its first char, where a
            // char takes the style of plain text.
            var rect = field.TextComponent.rectTransform.rect;
            // The point lies 1 unit in from the text rect's left edge and 2 below its top: the
            // start of the first line.
            Pointer.Down(field.gameObject, Pointer.CenterOf(field.TextComponent.gameObject) + new Vector2(1 - rect.width / 2, rect.height / 2 - 2));
            Type("Y");
            // The caret lands at index 0, outside the bold tag, so Y stays plain.
            Assert.Equal("Y<b>aXb</b>", field.text);

            // Up and down keep the column on the laid-out lines.
            field.text = "ab\ncd";
            Engine.RunFrames(1);
            // In "ab\ncd", 5 is the end of "cd", column 2; up goes to column 2 of "ab", index 2,
            // and down returns to 5.
            field.caretPosition = 5;
            Type(string.Empty, KeyCode.UpArrow);
            Assert.Equal(2, field.caretPosition);
            Type(string.Empty, KeyCode.DownArrow);
            Assert.Equal(5, field.caretPosition);

            Pointer.Select(null);
            // With nothing selected, chars, backspace and keys all leave the text and caret as
            // they were.
            Type("c\b", KeyCode.LeftArrow);
            Assert.Equal("ab\ncd", field.text);
            Assert.Equal(5, field.caretPosition);
        }

        [Fact]
        public void TextBoxValidatorRefusesCharsAndBackspaceDeletesBeforeTheCaretOrTheSelection()
        {
            var field = NewBox();
            // IntegerValidator drops the "a"; a "\b" in typed text acts as backspace and deletes
            // the char before the caret.
            field.Validator = new IntegerValidator();
            Pointer.Select(field.gameObject);
            Type("1a2");
            Assert.Equal("12", field.text);
            Type("\b");
            Assert.Equal("1", field.text);

            Type("234");
            field.caretPosition = 1;
            // Caret 1 and anchor 3 select "23" of "1234"; backspace deletes the selection, not the
            // char before the caret, and leaves the caret at the selection's start.
            field.selectionAnchorPosition = 3;
            Type("\b");
            Assert.Equal("14", field.text);
            Assert.Equal(1, field.caretPosition);
        }

        [Fact]
        public void TextBoxScrollbarSizesToTheShownShareOfTheTextAndScrollsIt()
        {
            var field = NewBox();
            var scrollbar = field.verticalScrollbar;
            Engine.RunFrames(1);
            Assert.Equal(1f, scrollbar.size);

            // Thirty lines far outgrow the box, so the scrollbar's size, the shown share of the
            // text, drops between 0.01 and 0.1.
            field.text = string.Join("\n", Enumerable.Range(1, 30));
            Engine.RunFrames(2);
            Assert.InRange(scrollbar.size, 0.01f, 0.1f);
            Assert.Equal(Vector2.zero, field.TextComponent.ContentOffset);
            scrollbar.value = 1;
            Engine.RunFrames(1);
            // At value 1 the text is scrolled to its end: the offset equals the populated height
            // minus the rect's height.
            var hidden = field.TextComponent.CachedTextPopulator.RectExtents.height - field.TextComponent.rectTransform.rect.height;
            Assert.Equal(new Vector2(0, hidden), field.TextComponent.ContentOffset);

            // AutoHide keeps the bar while the text overflows; once a single line fits, the bar is
            // hidden and the offset goes back to zero.
            field.verticalScrollbarVisibility = RichInputField.ScrollbarVisibility.AutoHide;
            Engine.RunFrames(1);
            Assert.True(scrollbar.gameObject.activeSelf);
            field.text = "a";
            Engine.RunFrames(2);
            Assert.False(scrollbar.gameObject.activeSelf);
            Assert.Equal(Vector2.zero, field.TextComponent.ContentOffset);
        }

        [Fact]
        public void RichTextRendersThePopulatedBatchesAndRerendersOnAChange()
        {
            var text = NewText("ab<b>c</b>");
            Engine.RunFrames(1);
            var mesh = text.LastMesh;
            // "ab<b>c</b>" gives 24 vertices: 4 each for a and b and 16 for the bold c.
            Assert.Equal(24, mesh.currentVertCount);
            Assert.Equal(text.CachedTextPopulator.Verts.SelectMany(b => Enumerable.Range(0, b.Vertexs.size).Select(i => b.Vertexs[i].position)),
                mesh.Vertices.Select(v => v.position));
            // -100 is the left edge of a 200-wide rect with its pivot at the center.
            Assert.Equal(-100, mesh.Vertices.Min(v => v.position.x));
            Assert.All(mesh.Vertices, v => Assert.Equal(Color.black, (Color)v.color));

            text.color = Color.red;
            Engine.RunFrames(1);
            // A color change builds a new mesh rather than updating the old one, so the old mesh
            // keeps its vertices for the size comparison below.
            Assert.NotSame(mesh, text.LastMesh);
            Assert.All(text.LastMesh.Vertices, v => Assert.Equal(Color.red, (Color)v.color));

            text.Size = 28;
            Engine.RunFrames(1);
            Assert.True(text.LastMesh.Vertices.Max(v => v.position.x) > mesh.Vertices.Max(v => v.position.x) + 10);
        }

        // Glyphs are laid out at the canvas's pixels per unit (whole-pixel metrics: CJK glyphs scale
        // exactly); the mesh and the baseline stay in canvas units.
        [Fact]
        public void RichTextMeshKeepsCanvasUnitsAtAnyScale()
        {
            var text = NewText("中文");
            text.Rebuild();
            var unscaled = text.LastMesh.Vertices.Select(v => v.position).ToList();
            // At scale 2 the glyphs are laid out at twice the pixels, yet the vertex positions
            // must match the unscaled ones exactly.
            _canvas.GetComponent<Canvas>().scaleFactor = 2;
            text.Rebuild();
            Assert.Equal(unscaled, text.LastMesh.Vertices.Select(v => v.position));
            Assert.Equal(2, text.PixelsPerUnit);
        }

        // The tag parser is shared by every text: each text hands it its own defaults before use.
        [Fact]
        public void EachTextStylesItsPlainCharsWithItsOwnDefaults()
        {
            var text = NewText("abc");
            var other = NewText("xyz");
            other.color = Color.blue;
            other.Size = 20;
            // The other text sets blue and size 20 in the shared parser; text must still see its
            // own black and size 14 after that.
            other.Rebuild();
            var marker = text.TagMarker.GetMarker<RichText.Core.Tags.FontColorTag.FontColorMarker>();
            Assert.Equal(Color.black, marker.GetColor(0, 2));
            // Black is this text's default color, so setting it writes no tag and the markup stays
            // "abc".
            marker.SetColor(0, 0, Color.black);
            Assert.Equal("abc", text.Text);
            text.Rebuild();
            Assert.All(text.LastMesh.Vertices, v => Assert.Equal(Color.black, (Color)v.color));
            Assert.Equal(14, text.CachedTextPopulator.GetCharacter(0).Size);
        }

        [Fact]
        public void EmojiSitsOnItsPlaceholderAFrameAfterTheRebuild()
        {
            var text = NewText("ab");
            var emojis = new RectTransform[2];
            for (var i = 0; i < 2; i++)
            {
                var go = new GameObject("Emoji" + i);
                go.transform.SetParent(text.transform, false);
                emojis[i] = go.AddComponent<RectTransform>();
            }
            var emoji = text.gameObject.AddComponent<EmojiInRichText>();
            emoji.Emoji0 = emojis[0];
            emoji.Emoji1 = emojis[1];
            // Both rects are still active after the first frame; a frame later both are hidden, as
            // "ab" holds no placeholder.
            Engine.RunFrames(1);
            Assert.True(emojis[0].gameObject.activeSelf && emojis[1].gameObject.activeSelf);
            Engine.RunFrames(1);
            Assert.False(emojis[0].gameObject.activeSelf || emojis[1].gameObject.activeSelf);

            // The placeholder with info 0 belongs to Emoji0, which is shown one frame after the
            // rebuild, while Emoji1 stays hidden.
            text.Text = "a<ph info=0>0</ph>b";
            Engine.RunFrames(1);
            Assert.False(emojis[0].gameObject.activeSelf);
            Engine.RunFrames(1);
            Assert.True(emojis[0].gameObject.activeSelf);
            Assert.False(emojis[1].gameObject.activeSelf);
            // The rect is given from the text rect's upper-left corner.
            var placeholder = text.CachedTextPopulator.GetCharacter(1).RectExtents;
            Assert.Equal(new Vector2(30, 30), emojis[0].sizeDelta);
            // For a 200 by 100 rect with a centered pivot, (-100, 50) is the upper-left corner, so
            // adding it turns the emoji's position into text-rect coordinates.
            Assert.Equal(placeholder.position, emojis[0].anchoredPosition + new Vector2(-100, 50));
        }
    }
}
