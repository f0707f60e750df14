/*
 * Lays text in vertical columns running left to right: within a column the pen moves down from y
 * 0, and a column breaks when the next character would go below the negative height limit. Columns
 * are placed rightward from x 0 with LineSpacing between them and aligned vertically, and then
 * characters are moved into their column.
 */
namespace RichText.Core.Generator.Typopraphic
{
    using System.Collections.Generic;
    using UnityEngine;

    // 行使用 [上->下] 的方式排列， 列使用 [左->右] 的方式排列
    // 行中断：Y轴向下为负
    // 元素排列：Y轴向下为负
    public class VertLrTpc : Tpc
    {
        protected override void PreCreateSetCharacterRect(ref Character character)
        {
            var h = character.RectExtents.height;
            // Top at the pen, height kept: pen -20 and height 15 give y -35..-20.
            character.RectExtents.yMin = PreCreatePos.y - h;
            character.RectExtents.height = h;
        }

        protected override bool PreCreateIsSingleCharacterLargerThanExtend(ref Character character, Vector2 extents)
        {
            var h = character.RectExtents.height;
            // Only a character taller than the whole height limit counts as oversized.
            return h > extents.y;
        }

        protected override bool PreCreateIsAutoLine(ref Character character, Vector2 extents)
        {
            var h = character.RectExtents.height;
            return (PreCreatePos.y - h < -extents.y);
        }

        protected override void PreCreateEnd(ref Character character)
        {
            var h = character.RectExtents.height;
            PreCreatePos.y -= (h + CharSpacing);
        }

        protected override Vector2 GetLineAlignmentOffset(ref LineInfo line, Vector2 textAnchorPivot)
        {
            var lineOffset = Vector2.zero;
            var rectLine = line.RectExtents;
            // A 60-high column in a 100-high box moves down 40 under a lower anchor and 20 when
            // centred.
            lineOffset.y = Mathf.Lerp(-(RectExtents.height - rectLine.height), +0f, textAnchorPivot.y);
            lineOffset.y = Mathf.Round(lineOffset.y);
            return lineOffset;
        }

        protected override void ArrangeLinesInLocalSpace(IList<Character> characters)
        {
            // line
            float posX = 0;
            var spacingX = LineSpacing;
            TpcUtility.ArrangeEachLine(Lines, characters, (ref LineInfo line, int index, Rect rect) =>
            {
                // Zero-width columns fall back to Size times ScaleFactor, or to the previous
                // column's width.
                if (rect.width == 0f)
                {
                    var width = index == 0
                        ? Size*ScaleFactor
                        : Lines[index - 1].RectExtents.width;

                    rect.width = width;
                }
                
                line.RectExtents.position= new Vector2(posX, -rect.height);
                line.RectExtents.size= rect.size;

                // Width 20 and spacing 5 put the first column at x 0..20 and the next at 25.
                posX += line.RectExtents.width + spacingX;
            });
        }
        
        protected override void ArrangeCharactersToUISpace(IList<Character> characters)
        {
            TpcUtility.ArrangeEachCharacter(Lines, characters, (ref Character character, Rect lineRect) => {
                
                var pos = character.RectExtents.position;
                pos.x += lineRect.xMin;
                // Character offsets are relative to the column's top-left, so adding xMin and yMax
                // moves them into the column; a zero width takes the column's width.
                pos.y += lineRect.yMax;

                character.RectExtents.position = pos;
                
                var siz = character.RectExtents.size;
                if(siz.x == 0f) siz.x = lineRect.width;
                character.RectExtents.size = siz;
            });
        }
    }
}
