/*
 * Draws the underline for TpcMode.China_Taiwan as a vertical bar just left of the line rectangle.
 * It runs along the character's vertical extent, with spacing included, and its thickness is taken
 * from the underscore glyph at the character's underline size.
 */
using RichText.Common;
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Solution.Native.Underline {
    public class ChinaTaiwanUnderlineRenderer : UnderlineRenderer {
        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            if (settings.TpcMode != TpcMode.China_Taiwan) return;
            base.OnPopulateMesh(ref preCharacter, ref character, vertex, ref settings);
        }

        protected override void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float yMin, out float yMax, out float xMin,
            out float xMax) {
            //左右缩放
            float charSpacing = settings.CharSpacing;
            var font = character.Font;
            int underlineSize = character.UnderlineSize;
            // 设置Rect
            // 下划线线
            float lineYMin;
            float lineWidth;
            // The thickness is half the underscore glyph's height at UnderlineSize.
            UnderlineRenderer.GetUnderlineInfo(font, underlineSize, out lineYMin, out lineWidth);

            // 根据行Rect来设置
            yMin = character.GetVertYMin(charSpacing);
            yMax = character.GetVertYMax(ref preCharacter, charSpacing);

            // The bar ends at the line's left edge. For example, with lineWidth 1 and a line xMin
            // of 40, it starts at 39.
            xMin = character.LineRectExtents.xMin - lineWidth;
            xMax = xMin.LineNextPoint(lineWidth);
        }
    }
}
