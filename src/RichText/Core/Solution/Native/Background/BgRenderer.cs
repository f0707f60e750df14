/*
 * Draws a solid background quad behind a character in its BgColor. The base class handles the
 * shared path: it binds the default canvas material with Unity's white texture, skips fully
 * transparent colors, asks the subclass for the rectangle through GetQuadVertex and appends one
 * four-vertex quad. Subclasses decide only where the box sits.
 */
using RichText.Common;
using RichText.Core.Generator;
using RichText.Core.Rendering;
using UnityEngine;

namespace RichText.Core.Solution.Native.Background {
    public abstract class BgRenderer : Renderer {
        /// <summary>
        /// Subclasses fill the four edges of the box; the base class only turns them into vertices.
        /// The out parameters come x first, unlike the strike and underline bases, which come y
        /// first.
        /// </summary>
        protected abstract void GetQuadVertex(ref Character preCharacter, Character character, TextPopulatorSettings settings, out float xMin, out float xMax, out float yMin, out float yMax);

        protected override void OnPopulateRenderingInfo(ref Character character, ref TextPopulatorSettings settings,
            out Material mat, out Texture mainTexture) {
            mat = Canvas.GetDefaultCanvasMaterial();
            mainTexture = Texture2D.whiteTexture;
        }

        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex,
            ref TextPopulatorSettings settings) {
            Color color = character.BgColor;
            // A fully transparent color adds nothing. Any nonzero alpha, however small, still
            // emits a quad.
            if (color.a == 0) return;

            // 对齐
            // 根据行矩形进行设置
            UIVertex vBL = UIVertex.simpleVert;
            UIVertex vTL = UIVertex.simpleVert;
            UIVertex vTR = UIVertex.simpleVert;
            UIVertex vBR = UIVertex.simpleVert;

            vBL.color = color;
            vTL.color = color;
            vTR.color = color;
            vBR.color = color;

            // vertex

            float xMin;
            float xMax;

            float yMin;
            float yMax;
            GetQuadVertex(ref preCharacter, character, settings, out xMin, out xMax, out yMin, out yMax);

            // Bottom Left
            vBL.position = new Vector2(xMin, yMin);
            // Top Left
            vTL.position = new Vector2(xMin, yMax);
            // Top Right
            vTR.position = new Vector2(xMax, yMax);
            // Bottom Right
            vBR.position = new Vector2(xMax, yMin);

            // Corners are appended bottom-left, top-left, top-right, bottom-right, the same order
            // the other renderers here use for their quads.
            vertex.Add(vBL);
            vertex.Add(vTL);
            vertex.Add(vTR);
            vertex.Add(vBR);
        }
    }
}
