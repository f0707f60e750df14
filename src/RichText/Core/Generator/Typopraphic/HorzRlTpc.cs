/*
 * Lays horizontal lines whose characters run right to left: the pen starts at the scaled width
 * limit on each line, each character ends at the pen, and a line breaks when the next character
 * would cross x 0.
 */
namespace RichText.Core.Generator.Typopraphic
{
    using UnityEngine;

    // 行使用 [右->左] 的方式排列， 列使用 [上->下] 的方式排列
    // 行中断：X轴向右为正
    // 元素排列：X轴向右为正
    public class HorzRlTpc : HorzTpc
    {
        protected override void PreCreateResetCurPos()
        {
            var ge = GetGenerationExtents();
            PreCreatePos = Vector2.right * ge.x;
        }

        protected override void PreCreateSetCharacterRect(ref Character character)
        {
            var w = character.RectExtents.width;
            // Pen 100 and width 12 give x 88..100.
            character.RectExtents.xMin = PreCreatePos.x - w;
            character.RectExtents.xMax = PreCreatePos.x;
        }

        protected override bool PreCreateIsAutoLine(ref Character character, Vector2 extents)
        {
            var w = character.RectExtents.width;
            return (PreCreatePos.x - w < 0f);
        }

        protected override void PreCreateEnd(ref Character character)
        {
            var w = character.RectExtents.width;
            PreCreatePos.x -= (w + CharSpacing);
        }

        protected override Vector2 GetLineAlignmentOffset(ref LineInfo line, Vector2 textAnchorPivot)
        {
            var lineOffset = Vector2.zero;
            var rectLine = line.RectExtents;
            // A 200-wide line in a 300-wide box moves left by 100 under a left anchor and stays
            // put under a right one.
            lineOffset.x = Mathf.Lerp(-(RectExtents.width - rectLine.width), +0f, textAnchorPivot.x);
            lineOffset.x = Mathf.Round(lineOffset.x);
            return lineOffset;
        }
    }
}
