/*
 * Background renderer that draws only when the text mode is China_Taiwan; its quad spans the
 * line's horizontal extent and the character's vertical extent.
 */
using RichText.Core.Generator;
using UnityEngine;

namespace RichText.Core.Solution.Native.Background {

    public class ChinaTaiwanBgRenderer : BgRenderer {

        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, Common.BetterList<UIVertex> vertex, ref TextPopulatorSettings settings) {
            if (settings.TpcMode != TpcMode.China_Taiwan) return;
            base.OnPopulateMesh(ref preCharacter, ref character, vertex, ref settings);
        }

        protected override void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings,
            out float xMin, out float xMax, out float yMin, out float yMax) {
            var charSpacing = settings.CharSpacing;
            yMin = character.GetVertYMin(charSpacing);
            // The upper bound also depends on the previous character, and both vertical bounds
            // take character spacing into account.
            yMax = character.GetVertYMax(ref preCharacter, charSpacing);
            xMin = character.LineRectExtents.xMin;
            xMax = character.LineRectExtents.xMax;
        }

    }

}
