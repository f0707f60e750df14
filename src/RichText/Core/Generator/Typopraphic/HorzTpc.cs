/*
 * Uses Tpc's left-to-right breaking, stacks the lines downward from y 0 with LineSpacing between
 * them, and then drops each character onto its line.
 */
namespace RichText.Core.Generator.Typopraphic
{
    using System.Collections.Generic;
    using UnityEngine;

    // 行使用 [上->下] 的方式排列， 列使用 [左->右] 的方式排列
    // 行中断：Y轴向下为负
    // 元素排列：Y轴向下为负
    public class HorzTpc : Tpc
    {
        protected override void ArrangeLinesInLocalSpace(IList<Character> characters)
        {
            // line
            float posY = 0;
            var spacingY = LineSpacing;
            TpcUtility.ArrangeEachLine(Lines, characters, (ref LineInfo line, int index, Rect rect) =>
            {
                // A line with zero height takes Size times ScaleFactor if it is first, or else the
                // previous line's height.
                if (rect.height == 0f)
                {
                    var height = index == 0
                        ? Size*ScaleFactor
                        : Lines[index - 1].RectExtents.height;

                    rect.height = height;
                }
                
                line.RectExtents.position= new Vector2(rect.xMin, posY - rect.height);
                line.RectExtents.size= rect.size;

                // Height 20 and spacing 4 put the first line at y -20..0 and the next line's top
                // at -24.
                posY -= (line.RectExtents.height + spacingY);
            });
        }
        
        protected override void ArrangeCharactersToUISpace(IList<Character> characters)
        {
            TpcUtility.ArrangeEachCharacter(Lines, characters, (ref Character character, Rect lineRect) => {
                
                var pos = character.RectExtents.position;
                pos.x += lineRect.xMin;
                // y is replaced, not added, so each character's bottom sits on its line's bottom;
                // a zero height then takes the line's height.
                pos.y = lineRect.yMin;

                character.RectExtents.position = pos;
                
                var siz = character.RectExtents.size;
                if(siz.y == 0f) siz.y = lineRect.height;
                character.RectExtents.size = siz;
            });
        }
    }
}
