/*
 * Background renderer for TpcMode.China. The box runs horizontally from the character's horizontal
 * start to its end, with character spacing included, and vertically over the whole line rectangle.
 */
using RichText.Common;
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Solution.Native.Background {
    public class ChinaBgRenderer : BgRenderer {
       protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            // Returns without adding vertices in any other mode, so placing this renderer in
            // another pipeline emits nothing.
            if (settings.TpcMode != TpcMode.China) return;
            base.OnPopulateMesh(ref preCharacter,ref character,vertex,ref settings);
        }
        protected override void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float xMin, out float xMax, out float yMin,
            out float yMax) {
            //左右缩放
            float charSpacing = settings.CharSpacing;
           // 根据行
            xMin = character.GetHorzXMin(ref preCharacter, charSpacing);
            xMax = character.GetHorzXMax(charSpacing);
            // Taking y from the line instead of the glyph gives every background on a line the
            // same height, whatever each character's size.
            yMin = character.LineRectExtents.yMin;
            yMax = character.LineRectExtents.yMax;
        }
    }
}
