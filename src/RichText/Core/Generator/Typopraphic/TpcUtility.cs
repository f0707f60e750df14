/*
 * Shared helpers for the layout classes. A line's characters run from its StartCharIdx to the next
 * line's StartCharIdx, or to the end of the list for the last line. ArrangeEachLine measures each
 * range and lets a callback set the line rect. ArrangeEachCharacter stamps each line's rect and
 * baseline on its characters before a callback places them.
 */
namespace RichText.Core.Generator.Typopraphic
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class TpcUtility
    {
        #region LineInfo & Character

        public static float GetLineBaseline(IList<Character> charactersInLine, int startIndex, int endIndex)
        {
            var baseline = 0f;
            // Starts at 0, so negative baselines and an empty range both give 0.
            for (var i = startIndex; i < endIndex; i++) baseline = Mathf.Max(baseline, charactersInLine[i].Baseline);
            return baseline;
        }

        public static Vector2 GetLineMinMaxY(IList<Character> charactersInLine, int startIndex, int endIndex)
        {
            // An empty range returns (float.MaxValue, float.MinValue), an inverted span.
            var lineMinY = float.MaxValue;
            var lineMaxY = float.MinValue;

            for (var i = startIndex; i < endIndex; i++)
            {
                var character = charactersInLine[i];
                lineMinY = Mathf.Min(lineMinY, character.RectExtents.yMin);
                lineMaxY = Mathf.Max(lineMaxY, character.RectExtents.yMax);
            }

            return new Vector2(lineMinY, lineMaxY);
        }

        public static Vector2 GetLineMinMaxX(IList<Character> charactersInLine, int startIndex, int endIndex)
        {
            var lineMinX = float.MaxValue;
            var lineMaxX = float.MinValue;

            for (var i = startIndex; i < endIndex; i++)
            {
                var character = charactersInLine[i];
                lineMinX = Mathf.Min(lineMinX, character.RectExtents.xMin);
                lineMaxX = Mathf.Max(lineMaxX, character.RectExtents.xMax);
            }

            return new Vector2(lineMinX, lineMaxX);
        }

        public delegate void OnArrangeLine(ref LineInfo line, int index, Rect rect);
        public static void ArrangeEachLine(IList<LineInfo> lines, IList<Character> characters, OnArrangeLine arrangeLine)
        {
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];

                // arrange characters' bottom under local space
                var start = line.StartCharIdx;
                // Ranges depend on StartCharIdx rising from line to line; the last line runs to
                // characters.Count.
                var end = (i == lines.Count - 1 ? characters.Count : lines[i + 1].StartCharIdx);

                line.Baseline = GetLineBaseline(characters, start, end);

                var minMaxX = GetLineMinMaxX(characters, start, end);
                var minMaxY = GetLineMinMaxY(characters, start, end);
                
                // The rect is passed by value, so the callback must write its result into line;
                // Baseline is set even without a callback.
                if (arrangeLine != null)
                    arrangeLine(ref line, i, Rect.MinMaxRect(minMaxX.x, minMaxY.x, minMaxX.y, minMaxY.y));
                
                // The changed copy is stored back so the update holds for value-type entries.
                lines[i] = line;
            }
        }

        public delegate void OnArrangeCharacter(ref Character character, Rect lineRect);

        public static void ArrangeEachCharacter(IList<LineInfo> lines, IList<Character> characters, OnArrangeCharacter arrangeCharacter)
        {
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];

                var lineRect = line.RectExtents;
                var baseline = line.Baseline;
                var sidx = line.StartCharIdx;
                var eidx = (i == lines.Count - 1 ? characters.Count : lines[i + 1].StartCharIdx);

                for (var j = sidx; j < eidx; j++)
                {
                    var character = characters[j];

                    // Copied onto every character before the callback, so the callback can place
                    // the character relative to its line.
                    character.LineRectExtents = lineRect;
                    character.Baseline = baseline;
                    if (arrangeCharacter != null)
                        arrangeCharacter(ref character, lineRect);

                    characters[j] = character;
                }
            }
        }
        #endregion //line info

        #region Generator's rect extents
        /// <summary>
        /// Union of all line rects; an empty list yields a rect with its min at float.MaxValue and
        /// its max at float.MinValue.
        /// </summary>
        public static Rect GetBoundingRect(IList<LineInfo> lines)
        {
            var xMin = float.MaxValue;
            var xMax = float.MinValue;

            var yMin = float.MaxValue;
            var yMax = float.MinValue;

            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                var lr = line.RectExtents;

                xMin = Mathf.Min(xMin, lr.xMin);
                xMax = Mathf.Max(xMax, lr.xMax);

                yMin = Mathf.Min(yMin, lr.yMin);
                yMax = Mathf.Max(yMax, lr.yMax);
            }
            return Rect.MinMaxRect(xMin, yMin, xMax, yMax);
        }

        /// <summary>
        /// Rect is a struct, so the caller's value is unchanged; a same-size copy moved by offset
        /// is returned, e.g. x 0 moved by (50, 0) gives x 50.
        /// </summary>
        public static Rect Move(this Rect rect, Vector2 offset)
        {
            var prev = rect.size;
            rect.position += offset;
            rect.size = prev;
            return rect;
        }
        #endregion
    }
}
