/*
 * Draws the strike-through for TpcMode.China_Taiwan as a bar whose length follows the character's
 * vertical extent, with spacing included. Its thickness is 40% of the dash glyph's height, and it
 * is centred on the line rectangle's x middle.
 */
using RichText.Common;
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Solution.Native.Strike {
    public class ChinaTaiwanStrikeRenderer : StrikeRenderer {
        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            if (settings.TpcMode != TpcMode.China_Taiwan) return;
            base.OnPopulateMesh(ref preCharacter, ref character, vertex, ref settings);
        }
        protected override void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float yMin, out float yMax, out float xMin, out float xMax) {
            //左右缩放
            float charSpacing = settings.CharSpacing;

            CharacterInfo charInfo = character.Font.GetCharInfo('-', character.Size);

            // Example: dash glyphHeight 5 gives width 2, so xMin is the line's centre x minus 1,
            // and xMax follows from xMin and that width.
            float width = charInfo.glyphHeight * 0.4f;

            // 根据行
            yMin = character.GetVertYMin( charSpacing);
            yMax = character.GetVertYMax(ref preCharacter, charSpacing);

            // 根据中心
            xMin = character.LineRectExtents.center.x - width / 2;
            xMax = xMin.LineNextPoint(width);
        }
    }
}
