/*
 * Lays out a list of measured characters as lines with final positions inside a text box.
 * PreCreate breaks the characters into lines by moving a shared pen, PreCreatePos, through
 * overridable hooks. The line-arrangement hook then places the lines locally, their bounds become
 * RectExtents, each line is aligned, and lines and characters move by a pivot, anchor and content
 * offset before PixelAdjust adjusts their rects. Lines is rebuilt on each call and read by every
 * later step, so the steps must run in this order.
 */
namespace RichText.Core.Generator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::RichText.Common;
    using global::RichText.Core.Fnt;
    using global::RichText.Core.Generator.Typopraphic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Typographic Control
    /// </summary>
    public class Tpc : ITpc
    {
        private Rect _rectExtents;

        /// <summary>
        /// A line runs from its StartCharIdx to the next line's StartCharIdx, or to the end of the
        /// list for the last one; cleared by every PreCreate.
        /// </summary>
        public IList<LineInfo> Lines { get; } = new List<LineInfo>(1024);

        public Rect RectExtents
        {
            get { return _rectExtents; }
            protected set { _rectExtents = value; }
        }

        public HorizontalWrapMode HorizontalOverflow { get; set; }
        public VerticalWrapMode VerticalOverflow { get; set; }

        public Vector2 Pivot { get; set; }

        public Vector2 GenerationExtents { get; set; }
        public float CharSpacing { get; set; }
        public float LineSpacing { get; set; }
        public float ScaleFactor { get; set; }
        public TextAnchor TextAnchor { get; set; }

        public Vector2 ContentOffset { get; set; }
        /// <summary>
        /// Subclasses scale this by ScaleFactor as the fallback thickness of a line whose
        /// characters have zero extent.
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// Pen position during PreCreate; the hooks read it to place each character and move it on,
        /// and it is reset at the start and at every line break.
        /// </summary>
        protected Vector2 PreCreatePos = Vector2.zero;

        public bool Populate(IList<Character> characters)
        {
            PopulateContent(characters);

            PixelAdjust(characters);

            return true;
        }

        protected virtual void PopulateContent(IList<Character> characters)
        {
            // == Pre-Create ==
            PreCreate(characters);

            // == Arrange lines under local space ==
            ArrangeLinesInLocalSpace(characters);

            // == Update RectExtents ==
            UpdateRectExtents();

            // == Apply alignment ==
            ApplyAlignment();

            // == Arrange content of lines and characters to UI space ==
            // Set RectExtents to line and character
            // Set BaseLine to character
            ArrangeContentToUISpace(characters);
        }

        protected virtual void ArrangeLinesInLocalSpace(IList<Character> characters)
        {
        }

        /// <summary>
        /// The subclass hook gets the anchor as a 0..1 pivot, such as (0.5, 0.5) for MiddleCenter;
        /// the base hook returns zero.
        /// </summary>
        private void ApplyAlignment()
        {
            var textAnchorPivot = Text.GetTextAnchorPivot(TextAnchor);
            for (var i = 0; i < Lines.Count; i++)
            {
                var line = Lines[i];

                var lineOffset = GetLineAlignmentOffset(ref line, textAnchorPivot);

                line.RectExtents = line.RectExtents.Move(lineOffset);
                Lines[i] = line;
            }
        }

        protected virtual Vector2 GetLineAlignmentOffset(ref LineInfo line, Vector2 textAnchorPivot)
        {
            return Vector2.zero;
        }

        private void UpdateRectExtents()
        {
            var boundingRect = TpcUtility.GetBoundingRect(Lines);
            // Keeps only the size of the line bounds, with the top-left at the origin: 300 by 80
            // bounds give x 0..300 and y -80..0. Alignment and GetOffset read this size.
            RectExtents = Rect.MinMaxRect(0f, -boundingRect.height, boundingRect.width, 0f);
        }

        private void ArrangeContentToUISpace(IList<Character> characters)
        {
            ArrangeLinesToUISpace();
            ArrangeCharactersToUISpace(characters);
        }

        private void ArrangeLinesToUISpace()
        {
            var offset = GetOffset();
            RectExtents = RectExtents.Move(offset);

            for (var i = 0; i < Lines.Count; i++)
            {
                var line = Lines[i];

                line.RectExtents = line.RectExtents.Move(offset);
                Lines[i] = line;
            }
        }

        protected virtual void ArrangeCharactersToUISpace(IList<Character> characters)
        {
        }

        /// <summary>
        /// Convert vertex positions to lines and characters and setup rect;
        /// do not modify the vertex positions
        /// </summary>
        /// <param name="characters"></param>
        public virtual void PreCreate(IList<Character> characters)
        {
            if (characters == null) throw new ArgumentNullException("characters");

            Lines.Clear();
            // An empty list leaves Lines empty and skips the pull back to origin.
            if (characters.Count == 0) return;

            var ge = GetGenerationExtents();

            // Starts at the far corner of the scaled extents; the loop lowers x to the smallest
            // kept xMin and raises y to the largest yMax, giving the corner moved to the origin at
            // the end.
            var maxBorder = new Vector2(ge.x, -ge.y);

            PreCreateResetCurPos();

            var curLine = new LineInfo { StartCharIdx = -1 };
            // Index just after the last space that precedes an English word; an auto break rewinds
            // there so the word moves whole to the next line.
            var lastBreakIdx = -1;
            for (var i = 0; i < characters.Count; i++)
            {
                var current = characters[i];

                // PreCreate: Set current character rect start
                PreCreateSetCharacterRect(ref current);

                // PreCreate: Set StartCharIdx
                if (curLine.StartCharIdx == -1) curLine.StartCharIdx = i;

                #region ==> Break Line <==
                // <== Manual (by '\n') ==>
                if (current.Ch == '\n')
                {
                    // Do not record empty line
                    if (curLine.StartCharIdx != -1) Lines.Add(curLine);

                    lastBreakIdx = -1;
                    curLine.StartCharIdx = -1;
                    characters[i] = current;

                    PreCreateManualLineBreak();
                }
                else
                {
                    // Check Single Character Le Generation Extent
                    if (PreCreateIsSingleCharacterLargerThanExtend(ref current, ge))
                    {
                        // break everything, but do not record this line, same as below
                        break;
                    }

                    if (current.Ch == ' ')
                    {
                        var next = i + 1;
                        // The rewind point is set only when IsEnglishWord holds for the next
                        // character; any other space clears it.
                        if (next < characters.Count && IsEnglishWord(characters, next)) lastBreakIdx = i + 1;
                        else lastBreakIdx = -1;
                    }

                    // ** Auto break line
                    if (PreCreateIsAutoLine(ref current, ge))
                    {
                        Lines.Add(curLine);

                        // For "ab cd" with widths 10, no spacing and limit 45: d at pen 40 would
                        // end at 50, so i becomes 2 and the loop resumes at c on a new line.
                        // Without a rewind point, --i retries the current character.
                        if (lastBreakIdx != -1) i = lastBreakIdx - 1;
                        else --i;

                        lastBreakIdx = -1;
                        curLine.StartCharIdx = -1;

                        PreCreateAutoLineBreak();
                    }
                    else
                    {
                        // Setup bounding border
                        maxBorder.x = Mathf.Min(maxBorder.x, current.RectExtents.xMin);
                        maxBorder.y = Mathf.Max(maxBorder.y, current.RectExtents.yMax);

                        // PreCreate: End
                        PreCreateEnd(ref current);

                        // -- Save the changed current character
                        characters[i] = current;
                    }
                }
                #endregion
            }

            if (curLine.StartCharIdx != -1)
            {
                var front = characters[curLine.StartCharIdx];
                // The trailing line is kept only when its first character fits the extents.
                if (!PreCreateIsSingleCharacterLargerThanExtend(ref front, ge)) Lines.Add(curLine);
            }

            // Every character, including any left unplaced after an early break, moves by the same
            // amount.
            PullCharactersBackToOrigin(characters, maxBorder);
        }

        /// <summary>
        /// True when next starts a run of English letters that reaches a space or the end of the
        /// list; any other character in the run makes it false.
        /// </summary>
        private bool IsEnglishWord(IList<Character> characters, int next)
        {
            if (characters[next].Ch.IsEnglishChar())
            {
                for (var i = next + 1; i < characters.Count; i++)
                {
                    if (characters[i].Ch.IsSpace()) return true;
                    if (!characters[i].Ch.IsEnglishChar()) return false;
                }
                return true;
            }

            return false;
        }

        protected virtual Vector2 GetGenerationExtents()
        {
            var ge = GenerationExtents * ScaleFactor;
            // Extents (200, 100) at scale 2 give (400, 200); with Overflow, (float.MaxValue, 200),
            // so the base width check does not break lines.
            if (HorizontalOverflow == HorizontalWrapMode.Overflow) ge.x = float.MaxValue;
            return ge;
        }

        protected virtual void PreCreateResetCurPos()
        {
            PreCreatePos = Vector2.zero;
        }

        protected virtual void PreCreateSetCharacterRect(ref Character character)
        {
            var w = character.RectExtents.width;
            // Setting xMin keeps xMax and so changes the width; the saved width is written back to
            // keep the size.
            character.RectExtents.xMin = PreCreatePos.x;
            character.RectExtents.width = w;
        }

        protected virtual void PreCreateManualLineBreak()
        {
            PreCreateResetCurPos();
        }

        protected virtual void PreCreateEnd(ref Character character)
        {
            var w = character.RectExtents.width;
            // A 12-wide character with CharSpacing 2 moves the pen by 14.
            PreCreatePos.x += (w + CharSpacing);
        }

        protected virtual void PreCreateAutoLineBreak()
        {
            PreCreateResetCurPos();
        }

        protected virtual bool PreCreateIsAutoLine(ref Character character, Vector2 extents)
        {
            var w = character.RectExtents.width;
            // Pen 90 plus width 12 gives 102, beyond a limit of 100, so the line breaks; spacing
            // is not counted.
            return (PreCreatePos.x + w > extents.x);
        }

        protected virtual bool PreCreateIsSingleCharacterLargerThanExtend(ref Character character, Vector2 extents)
        {
            var w = character.RectExtents.width;
            return w > extents.x;
        }

        /// <summary>
        /// Moving by the negative of toOrigin puts the bounds corner found in PreCreate at (0, 0).
        /// </summary>
        private void PullCharactersBackToOrigin(IList<Character> characters, Vector2 toOrigin)
        {
            for (var i = 0; i < characters.Count; i++)
            {
                var c = characters[i];
                c.RectExtents = c.RectExtents.Move(-toOrigin);
                characters[i] = c;
            }
        }

        //-----------------------------------------------------//
        #region === Adjust Unity rendering pixel position ===
        // *************************************************
        // In order to render font characters more clearly in Unity (using Text Mesh, etc.), the position and size need to be adjusted.
        // *************************************************
        protected void PixelAdjust(IList<Character> characters)
        {
            for (var i = 0; i < Lines.Count; i++)
            {
                var line = Lines[i];
                PixelPerfectUtility.PixelAdjust(ref line.RectExtents);
                Lines[i] = line;
            }

            for (var i = 0; i < characters.Count; i++)
            {
                var c = characters[i];
                PixelPerfectUtility.PixelAdjust(ref c.RectExtents);
                characters[i] = c;
            }
        }
        #endregion

        //-----------------------------------------------------//
        #region === Offset ===

        protected Vector2 GetOffset()
        {
            return GetPivotAndAlignmentOffset() + GetContentOffset();
        }

        private Vector2 GetPivotAndAlignmentOffset()
        {
            var ge = GenerationExtents * ScaleFactor;

            var pivot = Pivot;
            var pivotOffset = Vector2.zero;
            // Extents 400 by 200 with pivot (0.5, 0.5) give x -200 and y 100. The scaled
            // GenerationExtents are used directly, so Overflow does not make these infinite.
            pivotOffset.x = Mathf.Lerp(+0f, -ge.x, pivot.x);
            pivotOffset.y = Mathf.Lerp(+ge.y, +0f, pivot.y);
            pivotOffset.x = Mathf.Round(pivotOffset.x);
            pivotOffset.y = Mathf.Round(pivotOffset.y);

            var textAnchor = Text.GetTextAnchorPivot(TextAnchor);
            var alignmentOffset = Vector2.zero;
            // A 300-wide box in 400, centred, gives x 50; a lower anchor with an 80-high box in
            // 200 gives y -120.
            alignmentOffset.x = Mathf.Lerp(+0f, ge.x - RectExtents.width, textAnchor.x);
            alignmentOffset.y = Mathf.Lerp(-(ge.y - RectExtents.height), +0f, textAnchor.y);
            alignmentOffset.x = Mathf.Round(alignmentOffset.x);
            alignmentOffset.y = Mathf.Round(alignmentOffset.y);

            return pivotOffset + alignmentOffset;
        }

        private Vector2 GetContentOffset()
        {
            var offset = ContentOffset * ScaleFactor;
            offset.x = Mathf.Round(offset.x);
            offset.y = Mathf.Round(offset.y);
            return offset;
        }
        #endregion//Internal
    }
}
