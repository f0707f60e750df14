/*
 * Draws the strike-through for TpcMode.China as a horizontal bar across the character. The bar is
 * placed from the metrics of the dash glyph at the character's size, so it sits where that font
 * draws a dash, and it ends no later than the line's right edge.
 */
using RichText.Common;
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Solution.Native.Strike {
    public class ChinaStrikeRenderer : StrikeRenderer {
        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            if (settings.TpcMode != TpcMode.China) return;
            base.OnPopulateMesh(ref preCharacter, ref character, vertex, ref settings);
        }

        /// <summary>
        /// Thickness is 40% of the scaled dash height. Example with sizeShrinkage 1, dash minY 6
        /// and glyphHeight 2: the bar starts 6 + 1.2 = 7.2 above the sum of the character rect's
        /// bottom, baseline and vertical offset, and it is 0.8 thick.
        /// </summary>
        protected override void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float yMin, out float yMax, out float xMin, out float xMax) {
            // Spacing is added to the right edge, so the bar also covers the gap after the
            // character.
            float charSpacing = settings.CharSpacing;
            //计算相关参数

            //线体积变化程度
            float sizeShrinkage = character.GetSizeShrinkage();

            // 高左移线体积变化程度
            float offsetY = character.GetYOffset();

            //基线高
            float baseline = character.Baseline;

            // HmMnU 英文基线 - 线大小(背景线为）大小缩小度
            CharacterInfo dashMetrics = character.Font.GetCharInfo('-', character.Size);

            // The bar starts 60% of the scaled dash height above the dash's scaled bottom.
            yMin = dashMetrics.minY * sizeShrinkage + offsetY + baseline + character.RectExtents.yMin + dashMetrics.glyphHeight * sizeShrinkage * 0.6f; 
            // 线尺寸暂为0.4f
            yMax = yMin.LineNextPoint(dashMetrics.glyphHeight * sizeShrinkage * 0.4f);

           // 根据 CharInfo左右边来设置
            xMin = character.RectExtents.xMin;
            // The bar is clamped to the line's right edge, so the last character's spacing cannot
            // push it past the line.
            xMax = character.RectExtents.xMax + charSpacing;

            // 不超过行结尾
            xMax = Mathf.Min(xMax, character.LineRectExtents.xMax);
        }
    }
}
