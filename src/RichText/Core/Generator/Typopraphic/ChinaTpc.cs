/*
 * Keeps HorzTpc's top-down, left-to-right layout and only moves each line sideways by the anchor's
 * share of the spare width.
 */
namespace RichText.Core.Generator.Typopraphic
{
    using UnityEngine;

    // 行使用 [上->下] 的方式排列， 列使用 [左->右] 的方式排列
    // 行中断：Y轴向下为负
    // 元素排列：Y轴向下为负
    public class ChinaTpc : HorzTpc
    {
        protected override Vector2 GetLineAlignmentOffset(ref LineInfo line, Vector2 textAnchorPivot)
        {
            var lineOffset = Vector2.zero;
            var rectLine = line.RectExtents;
            // A 200-wide line in a 300-wide box, centred, moves right by 50.
            lineOffset.x = Mathf.Lerp(+0f, RectExtents.width - rectLine.width, textAnchorPivot.x);
            lineOffset.x = Mathf.Round(lineOffset.x);
            return lineOffset;
        }
    }
}
