/*
 * Lays text in vertical columns that run from right to left. Within a column the pen moves down
 * from y 0, and a column breaks when the next character would pass below the negative height
 * limit. Columns are placed leftward from x 0 and then shifted so the leftmost starts at 0;
 * alignment moves each column only vertically.
 */
namespace RichText.Core.Generator.Typopraphic
{
    using System.Collections.Generic;
    using UnityEngine;

    // 行使用 [右->左] 的方式排列
    // 行中断：Y轴向下为负
    // 元素排列：Y轴向下为负
    public class ChinaTaiwanTpc : Tpc
    {
        protected override void PreCreateSetCharacterRect(ref Character character)
        {
            var h = character.RectExtents.height;
            // Puts the character's top at the pen: pen -30 and height 12 give y -42..-30; the
            // height is restored because setting yMin keeps yMax.
            character.RectExtents.yMin = PreCreatePos.y - h;
            character.RectExtents.height = h;
        }

        protected override bool PreCreateIsSingleCharacterLargerThanExtend(
            ref Character character,
            Vector2 extents)
        {
            var h = character.RectExtents.height;
            return h > extents.y;
        }

        protected override bool PreCreateIsAutoLine(ref Character character, Vector2 extents)
        {
            var h = character.RectExtents.height;
            // Pen -90 with height 12 would reach -102, below -100 for a limit of 100, so the
            // column breaks.
            return (PreCreatePos.y - h < -extents.y);
        }

        protected override void PreCreateEnd(ref Character character)
        {
            var h = character.RectExtents.height;
            PreCreatePos.y -= (h + CharSpacing);
        }

        protected override Vector2 GetLineAlignmentOffset(
            ref LineInfo line,
            Vector2 textAnchorPivot)
        {
            var lineOffset = Vector2.zero;
            var rectLine = line.RectExtents;
            // With a box 100 high and a column 60 high, a lower anchor moves the column down by 40
            // and an upper one leaves it in place.
            lineOffset.y = Mathf.Lerp(-(RectExtents.height - rectLine.height), +0f, textAnchorPivot.y);
            lineOffset.y = Mathf.Round(lineOffset.y);
            return lineOffset;
        }

        protected override void ArrangeLinesInLocalSpace(IList<Character> characters)
        {
            if (Lines.Count == 0) return;
            
            // line
            float posX = 0;
            var spacingX = LineSpacing;
            TpcUtility.ArrangeEachLine(Lines, characters, (ref LineInfo line, int index, Rect rect) =>
            {
                // A column with zero width takes Size times ScaleFactor if it is first, or else
                // the previous column's width.
                if (rect.width == 0f)
                {
                    var width = index == 0
                        ? Size*ScaleFactor
                        : Lines[index - 1].RectExtents.width;

                    rect.width = width;
                }
                
                posX -= rect.width;
                
                line.RectExtents.position= new Vector2(posX, -rect.height);
                line.RectExtents.size= rect.size;

                posX -= spacingX;
            });

            // Two 20-wide columns with spacing 5 end at -45 once the final spacing is removed, so
            // a 45 shift puts the first at x 25..45 and the second at 0..20.
            posX += spacingX;
            var toOrigin = Vector2.left * posX;
            for (var i = 0; i < Lines.Count; i++)
            {
                var l = Lines[i];
                l.RectExtents = l.RectExtents.Move(toOrigin);
                Lines[i] = l;
            }
        }

        protected override void ArrangeCharactersToUISpace(IList<Character> characters)
        {
            TpcUtility.ArrangeEachCharacter(Lines, characters, (ref Character character, Rect lineRect) => {
                
                var pos = character.RectExtents.position;
                pos.x += lineRect.xMin;
                pos.y += lineRect.yMax;

                character.RectExtents.position = pos;
                
                var siz = character.RectExtents.size;
                if(siz.x == 0f) siz.x = lineRect.width;
                character.RectExtents.size = siz;
            });
        }
    }
}
