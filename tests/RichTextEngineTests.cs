/*
 * Tests the rich text engine beneath the components: TextPopulator styling, batching, wrapping and
 * hit-testing; tag markers that edit styles by rewriting markup; font scaling and FontManager; the
 * virtual-char notifier; MetaMgr runs and TagTracker; and pinyin readings. Populate builds a
 * populator from NativeFactory with fixed settings, a 200 by 100 generation rect with a centered
 * pivot, size 14 and rich text on, so coordinates in the asserts such as the left edge at -100 and
 * the top at 50 follow from those numbers. Marker tests read and write markup through Markerble's
 * Text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RichText.Core;
using RichText.Core.Config;
using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Marker;
using RichText.Core.Metadata;
using RichText.Core.Solution.Native;
using RichText.Core.Tags;
using RichText.Core.Tags.BoldTag;
using RichText.Core.Tags.FontColorTag;
using RichText.Core.Tags.OutlineTag;
using RichText.Core.Tags.PlaceHolderTag;
using RichText.InputField;
using RichText.Pinyin;
using UnityEngine;
using Xunit;

namespace MeldeLor.Tests
{
    public class RichTextEngineTests
    {
        public RichTextEngineTests() => UnityEngine.StandIn.Engine.Reset();

        /// <summary>
        /// Holds only the markup; the tag marker reads and writes it through Text, which is how
        /// tests observe each edit.
        /// </summary>
        private class Markerble : ITagMarkerble { public string Text { get; set; } }

        /// <summary>
        /// Records the order of notifier calls and the last rect reported, and answers 20 by 20 for
        /// every virtual char.
        /// </summary>
        private class Notify : IVirtualCharsNotify
        {
            public readonly List<string> Calls = new List<string>();
            public Rect Rect;
            public void Start() => Calls.Add("Start");
            public Vector2 GetCharSize(string data) { Calls.Add("Size" + data); return new Vector2(20, 20); }
            public void CharRectChanged(string data, Rect rect) { Calls.Add("Rect" + data); Rect = rect; }
            public void End() => Calls.Add("End");
        }

        private static TextPopulator Populate(string text, out TextPopulatorSettings settings, TpcMode mode = TpcMode.China,
            float width = 200, float height = 100, float scale = 1, float spacing = 0, IVirtualCharsNotify notify = null)
        {
            settings = new TextPopulatorSettings
            {
                TpcMode = mode, ScaleFactor = scale, SupportRichText = true, PopulateVertex = true, CharSpacing = spacing,
                GenerationExtents = new Vector2(width, height), Pivot = new Vector2(0.5f, 0.5f), Size = 14, VirtualCharsNotify = notify
            };
            var populator = new NativeFactory().CreateTextPopulator();
            // Settings go by ref and come back through out, so a test can reuse them for the
            // preferred size queries.
            populator.Populate(text, ref settings);
            return populator;
        }

        // Populate
        [Fact]
        public void PopulateStylesEachCharFromItsTagsAndBatchesTheQuads()
        {
            // Styled chars are indexed a=0 through l=11 and the placeholder is 12; everything
            // after it is literal text.
            var p = Populate("<b>a</b><i>b</i><size=20>c</size><font=Arial>d</font><color=FF0000>e</color><bgcolor=00FF0080>f</bgcolor>" +
                             "<ol color=000000FF border=1>g</ol><s>h</s><u>i</u><sub>j</sub><sup>k</sup><url=x>l</url><ph info=7>0</ph><font=Nope>m</font>", out _);
            Assert.True(p.GetCharacter(0).Bold);
            Assert.True(p.GetCharacter(1).Italic);
            Assert.Equal(20, p.GetCharacter(2).Size);
            Assert.Equal("Arial", p.GetCharacter(3).FontName);
            Assert.Equal(Color.red, p.GetCharacter(4).Col);
            Assert.Equal(new Color(0, 1, 0, 128 / 255f), p.GetCharacter(5).BgColor);
            Assert.Equal(new Outline { Color = Color.black, Border = 1 }, p.GetCharacter(6).Outline);
            Assert.True(p.GetCharacter(7).Strike && p.GetCharacter(8).Underline && p.GetCharacter(9).Sub && p.GetCharacter(10).Sup);
            Assert.Equal("x", p.GetCharacter(11).Hyperlink);
            Assert.Equal("7", p.GetCharacter(12).Placeholder.Data);
            // An unknown font stays literal text: "<font=Nope>m" is 12 chars, then the end char.
            Assert.Equal(13 + 12 + 1, p.CharacterCount);
            // So does a tag whose name only begins with a known one ("ph", "ol").
            Assert.Equal(new[] { 10 + 1, 7 + 1 }, new[] { "a<photo>bc", "x<old>y" }.Select(t => Populate(t, out _).CharacterCount));
            Assert.Equal(1, p.LineCount);
            // The line is 20 high because the size-20 c is its tallest char.
            Assert.Equal(20, p.RectExtents.height);
            // bg, outline (5 copies of g), glyphs (bold a is 4 quads, the placeholder none), strike, underline
            Assert.Equal(new[] { 4, 20, 16 + 11 * 4 + 12 * 4, 4, 4 }, p.Verts.Select(v => v.Vertexs.size));
            Assert.Same(Texture2D.whiteTexture, p.Verts[0].MainTexture);
        }

        [Fact]
        public void PopulateWrapsAtTheWidthKeepingEnglishWordsTogether()
        {
            // "ab c" fits in 30, "d" does not: the line breaks before the word "cd".
            var p = Populate("ab cd", out _, width: 30);
            // Lines start at chars 0 and 3, and char 3 ("c") starts its line at the same x as char
            // 0.
            Assert.Equal(new[] { 0, 3 }, p.Lines.Select(l => l.startCharIdx));
            Assert.Equal(p.Characters[0].cursorPos.x, p.Characters[3].cursorPos.x);
            Assert.Equal(2, Populate("ab c\u4E2D", out _, width: 30).LineCount);
        }

        [Fact]
        public void ChinaTaiwanLaysColumnsRightToLeft()
        {
            // Height 30 fits two 14-high chars per column: char 1 is 14 below char 0, and char 2
            // starts the next column 14 to the left.
            var p = Populate("\u4E2D\u6587\u5B57", out _, TpcMode.China_Taiwan, height: 30);
            Assert.Equal(new[] { 0, 2 }, p.Lines.Select(l => l.startCharIdx));
            Assert.Equal(p.Characters[0].cursorPos.x, p.Characters[1].cursorPos.x);
            Assert.Equal(p.Characters[0].cursorPos.y - 14, p.Characters[1].cursorPos.y);
            Assert.Equal(p.Characters[0].cursorPos.x - 14, p.Characters[2].cursorPos.x);
        }

        // Hit-testing and caret
        [Fact]
        public void HitTestingFindsLinesCharsAndCaretAndMovesItUpAndDown()
        {
            var p = Populate("ab\ncd\nef", out var settings);
            // Lines are 14 high with tops at 50, 36, 22; chars 8 wide from x = -100.
            Assert.Equal(new[] { -1, 0, 1, 2, 3 }, new[] { 60f, 45, 30, 10, 0 }.Select(y => p.GetCharacterLineFromPosition(new Vector2(0, y))));
            // (-95, 30) is the start of "cd", index 3; (-90, 30) falls in its second char, index
            // 4; (-50, 30) is past the line's end and gives the newline at 5; above the text gives
            // 0 and below it gives 9.
            Assert.Equal(new[] { 0, 3, 4, 5, 0, 9 },
                new[] { new Vector2(-95, 45), new Vector2(-95, 30), new Vector2(-90, 30), new Vector2(-50, 30), new Vector2(0, 60), new Vector2(0, 0) }
                    .Select(p.GetCharacterIndexFromPosition));
            // Overlay is true only over a char, not in the empty space past a line's end.
            Assert.True(p.IsOverlayText(new Vector2(-95, 30)));
            Assert.False(p.IsOverlayText(new Vector2(-50, 30)));
            Assert.Equal(7, p.GetCaretPosition(new Vector2(0, 0)));
            Assert.Equal(3, p.GetLineStartPosition(1));
            Assert.Equal(5, p.GetLineEndPosition(1));
            Assert.Equal(9, p.GetLineEndPosition(2));
            // Width 16 is two 8-wide chars; height 42 is three 14-high lines.
            Assert.Equal(16, p.GetPreferredWidth("ab\ncd\nef", ref settings));
            Assert.Equal(42, p.GetPreferredHeight("ab\ncd\nef", ref settings));

            // Up and down keep the column; from the first or last line they go to the text's start or end only when asked.
            Assert.Equal(1, p.DetermineCharacterLine(4));
            Assert.Equal(1, p.LineUpCharacterPosition(4, false));
            Assert.Equal(7, p.LineDownCharacterPosition("ab\ncd\nef", 4, false));
            // From the first line, up with true goes to 0 and with false stays at 1; from the last
            // line, down with true goes to the end, 8.
            Assert.Equal(0, p.LineUpCharacterPosition(1, true));
            Assert.Equal(1, p.LineUpCharacterPosition(1, false));
            Assert.Equal(8, p.LineDownCharacterPosition("ab\ncd\nef", 7, true));
            Assert.Equal(2, p.GetUnclampedCharacterLineFromPosition(new Vector2(0, 20), 1));
        }

        [Fact]
        public void HitTestingCountsScaledCharSpacing()
        {
            // Scale 2: chars 15 wide with 4 of spacing, so char 0 spans x -100 to -90.5 unscaled.
            var p = Populate("abcd", out _, scale: 2, spacing: 2);
            Assert.Equal(0, p.GetCharacterIndexFromPosition(new Vector2(-91, 45)));
            Assert.Equal(1, p.GetCharacterIndexFromPosition(new Vector2(-90, 45)));
        }

        // Style editing
        [Fact]
        public void MarkersEditStylesOverInclusiveRangesWriteTheTagsBackAndRejectOtherRanges()
        {
            var m = new Markerble { Text = "hello" };
            var tm = new NativeFactory().CreateTagMarker(NativeFactory.GetTagParser(), m);
            var bold = tm.GetMarker<BoldMarker>();
            // Ranges are inclusive: 1..3 covers "ell".
            bold.SetBold(1, 3);
            Assert.Equal("h<b>ell</b>o", m.Text);
            Assert.True(bold.GetBold(1, 3));
            Assert.False(bold.GetBold(0, 3));
            // Removing bold from the middle char splits the run into two tags.
            bold.UnBold(2, 2);
            Assert.Equal("h<b>e</b>l<b>l</b>o", m.Text);
            // Length counts plain chars only, not tag text.
            Assert.Equal(5, tm.Length);
            // Refused ranges: a negative start, a start after the end, an end past the last char,
            // and an insert past the end (insert at 5, the end, is allowed below).
            Assert.Throws<ArgumentOutOfRangeException>(() => bold.SetBold(-1, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => bold.SetBold(3, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => bold.GetBold(2, 6));
            Assert.Throws<ArgumentOutOfRangeException>(() => tm.Insert(6, "x"));

            var colors = tm.GetMarker<FontColorMarker>();
            // Black is the default color, so this writes nothing.
            colors.SetColor(0, 0, Color.black);
            Assert.Equal("h<b>e</b>l<b>l</b>o", m.Text);
            var color = new Color32(0x12, 0x34, 0x56, 0x78);
            colors.SetColor(3, 4, color);
            // Tags open in the markers' order and close in reverse, each style on its own stack.
            Assert.Equal("h<b>e</b>l<b><color=12345678>l</b>o</color>", m.Text);
            Assert.Equal((Color)color, colors.GetColor(4, 4));

            // Assigning Text directly makes the marker work on the new markup.
            m.Text = "ab";
            var outline = new Outline { Color = Color.red, Border = 2 };
            tm.GetMarker<OutlineMarker>().SetOutline(0, 0, outline);
            Assert.Equal("<ol color=FF0000FF border=2>a</ol>b", m.Text);
            Assert.Equal(outline, tm.GetMarker<OutlineMarker>().Get(0, 0));
        }

        [Fact]
        public void InsertRemoveSubstringAndPlaceholdersKeepTheStyles()
        {
            var m = new Markerble { Text = "h<b>ell</b>o" };
            var tm = new NativeFactory().CreateTagMarker(NativeFactory.GetTagParser(), m);
            // An insert inside a styled run joins it; one at the end goes after the closing tag as
            // plain text.
            Assert.Equal("h<b>eXll</b>o", tm.Insert(2, "X"));
            Assert.Equal("h<b>ell</b>o!", tm.Insert(5, "!"));
            // Remove and Substring take a start and a count, and all three return new markup while
            // m.Text stays unchanged.
            Assert.Equal("h<b>e</b>o", tm.Remove(2, 2));
            Assert.Equal("<b>el</b>", tm.Substring(1, 2));
            Assert.Equal("<b>ll</b>o", tm.Substring(2));
            Assert.Equal("h<b>ell</b>o", m.Text);

            m.Text = "hello";
            // The placeholder becomes one char at index 2, wrapped in its tag pair.
            tm.GetMarker<PlaceholderMarker>().AddPlaceholder(2, "0");
            Assert.Equal("he<ph info=0>0</ph>llo", m.Text);
            Assert.Equal("<ph info=7>0</ph>", PlaceholderMarker.GetTagPair("7"));
            Assert.Throws<ArgumentNullException>(() => PlaceholderMarker.GetTagPair(""));
        }

        // Fonts
        [Fact]
        public void FontMetricsScaleAndTheManagerHandsOnItsScale()
        {
            var font = new NativeFont("Arial", new BuiltinFontLoader("Arial.ttf"));
            var size20 = font.GetSize('a', 20);
            font.ScaleFactor = 2;
            // Metrics at size 20 and scale 1 equal those at size 10 and scale 2, so a font scales
            // the size it is asked for.
            Assert.Equal(size20, font.GetSize('a', 10));

            var fm = new FontManager { ScaleFactor = 3 };
            fm.Add("A", font);
            fm.AddFonts(new List<FontItem> { new FontItem { Name = "B", Path = "Arial.ttf" } });
            // The manager passes its ScaleFactor to fonts added by Add and by AddFonts, and later
            // changes reach them too.
            Assert.Equal(new[] { 3f, 3f }, fm.GetAllFont().Select(n => fm.Get(n).ScaleFactor));
            fm.ScaleFactor = 1.5f;
            Assert.Equal(1.5f, font.ScaleFactor);
            // RemoveFonts matches by Name only; the item needs no Path.
            fm.RemoveFonts(new List<FontItem> { new FontItem { Name = "B" } });
            Assert.True(fm.ContainKey("A"));
            Assert.False(fm.ContainKey("B"));
            fm.Remove("A");
            Assert.Empty(fm.GetAllFont());

            Assert.Throws<ArgumentNullException>(() => new BuiltinFontLoader(""));
            // An empty path throws in the constructor, while a missing file throws only when Fnt
            // is read.
            Assert.Throws<ApplicationException>(() => new BuiltinFontLoader("Nope.ttf").Fnt);
        }

        // Virtual chars
        [Fact]
        public void VirtualCharsNotifierGetsSizesRectsThenEnd()
        {
            var notify = new Notify();
            var p = Populate("a<ph info=0>0</ph>b", out _, scale: 2, notify: notify);
            Assert.Equal(new[] { "Start", "Size0", "Rect0", "End" }, notify.Calls);
            // Unscaled, from the generation rect's left edge: after "a" (15 wide at scale 2), 20 by 20.
            Assert.Equal(7.5f, notify.Rect.x);
            Assert.Equal(new Vector2(20, 20), notify.Rect.size);
            // The placeholder's width is the notifier's 20 times the scale of 2.
            Assert.Equal(40, p.Characters[1].charWidth);
        }

        // MetaMgr
        [Fact]
        public void MetaMgrSplitsRunsOnlyInsideTheModifiedRange()
        {
            var mgr = new MetaMgr();
            mgr.AddCharKey(0).Size = 14;
            // Sizes 5..7 become 20 while the rest keep 14, so the runs start at 0, 5 and 8.
            mgr.ModifyChar(5, 7, _ => true, x => x.Size = 20);
            Assert.Equal(new[] { 14, 14, 14, 14, 14, 20, 20, 20, 14, 14, 14, 14 }, Enumerable.Range(0, 12).Select(i => mgr.GetChar(i).Size));
            mgr.ModifyChar(8, 8, _ => true, x => x.Size = 20);
            // The second edit adds a run at 9, giving four; BatchChar merges neighbours with equal
            // data, so runs 5 and 8, both size 20, fold into one.
            Assert.Equal(4, mgr.KeyCharMetadatas.Count);
            mgr.BatchChar();
            Assert.Equal(new[] { 0, 5, 9 }, mgr.KeyCharMetadatas.Select(k => k.StartIdx));
            Assert.Equal(new[] { 20, 20, 14 }, new[] { 5, 8, 9 }.Select(i => mgr.GetChar(i).Size));

            // A tracker records a run at each tag, closing ones too: the text after </sup> is no longer
            // superscript, also where another tag opens at the same index (after </b>).
            var tracker = new TagTracker(mgr, NativeFactory.GetTagParser());
            var text = string.Concat(Enumerable.Repeat("<sup>a</sup>c<b>b</b>", 12));
            for (int i = 0, raw = 0; i < text.Length;)
            {
                var count = tracker.ParseTagOnce(text, i, raw);
                // ParseTagOnce returns the length of a tag at i, or 0 for a plain char; raw counts
                // plain chars only, so the runs are indexed in plain text.
                i += count > 0 ? count : 1;
                raw += count > 0 ? 0 : 1;
            }
            // Each repeat leaves three plain chars: a (superscript), c (plain) and b (bold).
            Assert.Equal(string.Concat(Enumerable.Repeat("S-B", 12)),
                string.Concat(Enumerable.Range(0, 36).Select(i => mgr.GetChar(i).Sup ? "S" : mgr.GetChar(i).Bold ? "B" : "-")));
        }

        // Pinyin
        [Fact]
        public void PinyinGivesReadings()
        {
            // MockPinyin spells letters and returns "none" for one it does not know.
            Assert.Equal(new[] { "ei", "bi", "none" }, "ABC".Select(c => new MockPinyin().GetPinyin(c)));
            // A Latin letter comes back as itself.
            Assert.Equal(new[] { "zhong", "lv", "A" }, "\u4E2D\u7EFFA".Select(c => new RichText.Pinyin.NPinyin().GetPinyin(c)));
        }
    }
}
