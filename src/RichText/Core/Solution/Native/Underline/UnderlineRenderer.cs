/*
 * Base for underline renderers. When a character's Underline flag is set, it asks the subclass for
 * a rectangle and emits one quad in the character's text color, drawn with the default canvas
 * material on Unity's white texture. GetUnderlineInfo derives the bar's offset and thickness from
 * the font's underscore glyph, and both subclasses call it.
 */
#region Using

using RichText.Common;
using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Rendering;
using UnityEngine;

#endregion

namespace RichText.Core.Solution.Native.Underline {
    public abstract class UnderlineRenderer : Renderer {
        protected abstract void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float yMin, out float yMax, out float xMin, out float xMax);

        protected override void OnPopulateRenderingInfo(ref Character character, ref TextPopulatorSettings settings,
            out Material mat, out Texture mainTexture) {
            mat = Canvas.GetDefaultCanvasMaterial();
            mainTexture = Texture2D.whiteTexture;
        }

        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            // Characters without the underline flag add no vertices.
            if (!character.Underline) return;

            float yMin;
            float yMax;
            float xMin;
            float xMax;
            GetQuadVertex(ref preCharacter, character, settings, out yMin, out yMax, out xMin, out xMax);

            // vertex
            Color color = character.Col;

            UIVertex vBL = UIVertex.simpleVert;
            UIVertex vTL = UIVertex.simpleVert;
            UIVertex vTR = UIVertex.simpleVert;
            UIVertex vBR = UIVertex.simpleVert;

            vBL.color = color;
            vTL.color = color;
            vTR.color = color;
            vBR.color = color;

            // Full 0 to 1 UVs on the white texture leave the vertex color as the bar's color.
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

        /// <summary>
        /// Measures the underscore at the underline size, not the character's own size, so a
        /// separate underline size changes both the bar's thickness and its drop.
        /// </summary>
        protected static void GetUnderlineInfo(IFont font, int underlineSize,
            out float yMin, out float lineWidth) {
            CharacterInfo underscoreInfo = font.GetCharInfo('_', underlineSize);

            // Example: underscore minY -3 and glyphHeight 2 give yMin = (-3 - 2) * 0.5 = -2.5 and
            // lineWidth 1.
            yMin = (underscoreInfo.minY - underscoreInfo.glyphHeight) * 0.5f;
            lineWidth = underscoreInfo.glyphHeight * 0.5f;
        }
    }
}
