/*
 * Base for strike-through renderers. When a character has Strike set, it asks the subclass for a
 * rectangle and emits one quad in the character's text color, drawn on Unity's white texture with
 * the default canvas material. Subclasses choose the rectangle, and the mode-specific ones also
 * return early when the settings are for another layout mode.
 */
#region Using

using RichText.Common;
using RichText.Core.Generator;
using RichText.Core.Rendering;
using UnityEngine;

#endregion

namespace RichText.Core.Solution.Native.Strike {
    public abstract class StrikeRenderer : Renderer {
        protected abstract void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float yMin, out float yMax, out float xMin, out float xMax);

        protected override void OnPopulateRenderingInfo(ref Character character,
            ref TextPopulatorSettings settings,
            out Material mat, out Texture mainTexture) {
            mat = Canvas.GetDefaultCanvasMaterial();
            mainTexture = Texture2D.whiteTexture;
        }

        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            // Characters without the strike flag add no vertices.
            if (!character.Strike) return;

            float yMin;
            float yMax;
            float xMin;
            float xMax;
            GetQuadVertex( ref preCharacter, character, settings, out yMin, out yMax, out xMin, out xMax);

            // vertex
            Color color = character.Col;

            // The bar uses the character's text color, not a separate strike color.
            UIVertex vBL = UIVertex.simpleVert;
            UIVertex vTL = UIVertex.simpleVert;
            UIVertex vTR = UIVertex.simpleVert;
            UIVertex vBR = UIVertex.simpleVert;

            vBL.color = color;
            vTL.color = color;
            vTR.color = color;
            vBR.color = color;

            // UVs span the full white texture from (0,0) to (1,1), so the sampled texel is white
            // and the vertex color alone sets the bar's color.
            vBL.uv0 = Vector2.zero;
            vTL.uv0 = Vector2.up;
            vTR.uv0 = Vector2.one;
            vBR.uv0 = Vector2.right;

            // Bottom Left
            vBL.position = new Vector2(xMin, yMin);
            // Top Left
            vTL.position = new Vector2(xMin, yMax);
            // Top Right
            vTR.position = new Vector2(xMax, yMax);
            // Bottom Right
            vBR.position = new Vector2(xMax, yMin);

            vertex.Add(vBL);
            vertex.Add(vTL);
            vertex.Add(vTR);
            vertex.Add(vBR);
        }
    }
}
