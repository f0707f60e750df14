/*
 * Turns one laid-out character into UI mesh data for a canvas. OnPopulateRenderingInfo picks the
 * default canvas material and the glyph texture of the character's Unity font. OnPopulateMesh
 * appends the glyph's vertices through RenderUtils.Populate, then moves only those new vertices to
 * the character's place in the layout.
 */
using RichText.Common;
using RichText.Core.Generator;
using RichText.Core.Rendering;
using UnityEngine;
using UnityEngine.UI;

namespace RichText.Core.Solution.Native
{
    /// <summary>
    /// Written with global:: and the full namespace because UnityEngine also declares a Renderer
    /// type, and both namespaces are imported here.
    /// </summary>
    public class CharRenderer : global::RichText.Core.Rendering.Renderer
    {
        protected override void OnPopulateRenderingInfo(ref Character character, ref TextPopulatorSettings settings, out Material mat,
            out Texture mainTexture)
        {
            mat = Canvas.GetDefaultCanvasMaterial();
            var font = character.Font.UnityFont;
            mainTexture = font.material.mainTexture;
        }

        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character,
            BetterList<UIVertex> vertex, ref TextPopulatorSettings settings)
        {
            // Placeholder characters add no glyph vertices here.
            if (character.Placeholder.Valid) return;

            var font = character.Font;
            var ch = character.Ch;
            var size = character.Size;
            var sizeShrinkage = character.GetSizeShrinkage();
            var col = character.Col;
            var bold = character.Bold;
            var italic = character.Italic;
            // The list length before populating marks where this character's vertices begin, so
            // the loop below shifts only them and leaves earlier characters' vertices untouched.
            var v0 = vertex.size;
            RenderUtils.Populate(vertex, font, ch, size, sizeShrinkage, col, bold, italic);
            var yOffset = character.GetYOffset();
            var baselineOffset = Vector3.up * (character.Baseline);
            for (int i = v0; i < vertex.size; i++)
            {
                var uiVertex = vertex[i];
                // E.g. a rect position of (10, 20), a yOffset of 2 and a Baseline of 3 move each
                // vertex by (10, 25, 0).
                uiVertex.position += (Vector3)character.RectExtents.position + Vector3.up * yOffset+ baselineOffset;
                vertex[i] = uiVertex;
            }
        }
    }
}
