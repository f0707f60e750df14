using RichText.Core.Generator;
using UnityEngine;

namespace RichText.InputField
{
    public static class TextGeneratorUtility
    {
        /// <summary>
        /// Returns the line whose start index is at or before charPos while the next line's start
        /// is past it. Past the last start it gives the last line; with no lines it gives -1.
        /// </summary>
        public static int DetermineCharacterLine(this TextPopulator populator, int charPos)
        {
            for (var i = 0; i < populator.LineCount - 1; ++i)
            {
                // Found the line (we've exceed it in the next one).
                if (populator.Lines[i + 1].startCharIdx > charPos)
                    return i;
            }
            // Didn't exceed in the second last one, must be the last one (or the first one).
            return populator.LineCount - 1;
        }

        /// <summary>
        /// Unclamped: a point above the first line can give -1, and a point below every line gives
        /// LineCount.
        /// </summary>
        public static int GetUnclampedCharacterLineFromPosition(this TextPopulator populator, Vector2 pos,
            float pixelsPerUnit)
        {
            // Positions come in units while line tops and heights are compared in scaled pixels.
            // Example: y 10 at 2 pixels per unit compares as 20.
            var scaledY = pos.y * pixelsPerUnit;
            // Holds the bottom of the previous line, so a point in the gap goes to the nearer
            // line. Example: previous bottom 100, this top 80, gap midpoint 90: a point at 95
            // gives the line above, 85 gives this line.
            var lastBottomY = 0.0f;
            for (var i = 0; i < populator.LineCount; ++i)
            {
                // Lines go top to bottom with decreasing Y.
                var max = populator.Lines[i].topY;
                var min = max - populator.Lines[i].height;
                // Above this line.
                if (scaledY > max)
                {
                    // Discover which distance was closer.
                    var gap = max - lastBottomY;
                    // If we're closer to the one above, then return it.
                    if (scaledY > max - 0.5f * gap) return i - 1;
                    return i;
                }

                if (scaledY > min) return i;

                // Keep track of the last distance to the previous line.
                lastBottomY = min;
            }

            // Went through all the lines, point is below them.
            return populator.LineCount;
        }

        /// <summary>
        /// Moves to the first character on the line above whose cursor x reaches the original x. An
        /// index past the characters gives 0.
        /// </summary>
        public static int LineUpCharacterPosition(this TextPopulator gen, int originalPos,
            bool goToFirstChar)
        {
            // Position is out of bounds.
            if (originalPos >= gen.Characters.Count)
                return 0;

            var origChar = gen.Characters[originalPos];
            var lineNumber = DetermineCharacterLine(gen, originalPos);

            // We can't go up if we're on the first line.
            if (lineNumber <= 0)
                return goToFirstChar ? 0 : originalPos;
            {
                // The last character of the line above is excluded from the scan and is the
                // fallback when no character reaches the x.
                var end = gen.Lines[lineNumber].startCharIdx - 1;

                // Iterate through all characters on the line above.
                for (var i = gen.Lines[lineNumber - 1].startCharIdx; i < end; ++i)
                {
                    // The first character to exceed the X position, return it.
                    if (gen.Characters[i].cursorPos.x >= origChar.cursorPos.x)
                        return i;
                }
                // Nothing found in the loop, return the index at the end of the line.
                return end;
            }
        }

        /// <summary>
        /// Bounded by the visible character count, not Characters.Count. Out-of-range positions,
        /// and the last line with goToLastChar, give text.Length.
        /// </summary>
        public static int LineDownCharacterPosition(this TextPopulator gen, string text, int originalPos,
            bool goToLastChar)
        {
            // Position is out of bounds.
            if (originalPos >= gen.CharacterCountVisible)
                return text.Length;

            var origChar = gen.Characters[originalPos];
            var lineNumber = DetermineCharacterLine(gen, originalPos);

            // We can't go down if we're on the last line.
            if (lineNumber + 1 >= gen.LineCount)
                return goToLastChar ? text.Length : originalPos;

            var end = gen.GetLineEndPosition(lineNumber + 1);

            // Iterate through all characters on the line below.
            for (var i = gen.Lines[lineNumber + 1].startCharIdx; i < end; ++i)
            // The first character to exceed the X position, return it.
                if (gen.Characters[i].cursorPos.x >= origChar.cursorPos.x)
                    return i;

            // Nothing found in the loop, return the index at the end of the line.
            return end;
        }
    }
}
