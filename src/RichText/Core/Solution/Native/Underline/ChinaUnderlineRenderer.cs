/*
 * Draws the underline for TpcMode.China as a horizontal bar under the character. It spans the same
 * horizontal range as the China background, and its drop and thickness come from the underscore
 * glyph at UnderlineSize.
 */
using RichText.Common;
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Solution.Native.Underline {
    public class ChinaUnderlineRenderer : UnderlineRenderer {
       protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            if (settings.TpcMode != TpcMode.China) return;
            base.OnPopulateMesh(ref preCharacter, ref character, vertex, ref settings);
        }

        protected override void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float yMin, out float yMax, out float xMin,
            out float xMax) {
            //左右缩放
            float charSpacing = settings.CharSpacing;
            float baseline = character.Baseline;

            var font = character.Font;
            int underlineSize = character.UnderlineSize;
            // 设置Rect
            // 下划线线
            float lineYMin;
            float lineWidth;
            // lineYMin is an offset from the baseline, so the rect bottom and the baseline are
            // added to it. With lineYMin -2.5, rect yMin 100 and baseline 3, the bar starts at
            // 100.5.
            UnderlineRenderer.GetUnderlineInfo(font, underlineSize, out lineYMin, out lineWidth);

            // 根据显示的矩形区域来设置高度
            yMin = lineYMin + character.RectExtents.yMin + baseline;
            yMax = yMin.LineNextPoint(lineWidth);

            // 根据行Rect来设置
            xMin = character.GetHorzXMin(ref preCharacter, charSpacing);
            // Using the same horizontal helpers as ChinaBgRenderer keeps the underline under
            // exactly the span the background covers.
            xMax = character.GetHorzXMax( charSpacing);
        }
    }
}
