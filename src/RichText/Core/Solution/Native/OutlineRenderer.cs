/*
 * Draws a character's outline as several copies of its glyph in the outline color, each shifted a
 * little, so together they form a border around the glyph drawn on top. The outline width is the
 * tag's border times settings.ScaleFactor. Widths up to 1 use a fixed set of diagonal offsets, and
 * wider ones use rings of copies. After the copies are added, every vertex this call appended is
 * moved to the character's rectangle, baseline and vertical offset.
 */
#region Using

using RichText.Common;
using RichText.Core.Generator;
using RichText.Core.Fnt;
using RichText.Core.Rendering;
using RichText.Core.Tags.OutlineTag;
using UnityEngine;

#endregion

namespace RichText.Core.Solution.Native {
    public class OutlineRenderer : Renderer {
        /// <summary>
        /// Shared scratch array that is rewritten on every ApplyOutline5 call. Only the first four
        /// entries are ever assigned, so the fifth stays zero.
        /// </summary>
        private static readonly Vector2[] DistanceOffset = new Vector2[5];

        protected override void OnPopulateRenderingInfo(ref Character character, ref TextPopulatorSettings settings,
            out Material mat, out Texture mainTexture) {
            mat = Canvas.GetDefaultCanvasMaterial();

            // The outline copies sample the font atlas through the glyph UVs that RenderUtils
            // sets. The texture is therefore the character's own font texture, not the white one
            // the line renderers use.
            Font font = character.Font.UnityFont;
            //强制重新赋材质，不然小于24北京一半边缘会出问题。
            mainTexture = font.material.mainTexture;
        }

        protected override void OnPopulateMesh(ref Character preCharacter, ref Character character,
            BetterList<UIVertex> vertex, ref TextPopulatorSettings settings) {
            Outline outline = character.Outline;
            if (!outline.HasOutline) return;

            IFont font = character.Font;
            char ch = character.Ch;
            int size = character.Size;
            bool italic = character.Italic;

            // Captured before any copy is added so that ApplyBaseline moves only this character's
            // outline vertices.
            int startIdx = vertex.size;

            float outlineBorder = outline.Border * settings.ScaleFactor;

            //计算outline
            ApplyOutline(vertex, font, ch, size, italic, outlineBorder, outline.Color);

            //偏移
            ApplyBaseline(character, vertex, startIdx);
        }

        private static void ApplyOutline(BetterList<UIVertex> vertex, IFont font, char ch, int size,
            bool italic, float outlineBorder, Color outlineColor) {
            // Example: border 1 with scale factor 1 gives 1 and takes the offset path; border 1
            // with scale factor 1.5 gives 1.5 and takes the ring path.
            if (outlineBorder <= 1f) {
                ApplyOutline5(vertex, font, ch, size, italic, outlineBorder, outlineColor);
            }
            else {
                ApplyOutlineCircle(vertex, font, ch, size, italic, outlineBorder, outlineColor);
            }
        }

        private static void ApplyOutlineCircle(BetterList<UIVertex> vertex, IFont font, char ch, int size,
            bool italic, float outlineBorder, Color outlineColor) {
            //加粗文字
            float distance = outlineBorder;
            // Each ring holds ringGrowth more copies than the ring inside it.
            int ringGrowth = Mathf.CeilToInt(distance * 2);
            int ringCopies = 2;

            float subDistance = outlineBorder / 3;
            float subDistanceV = outlineBorder / 3;
            // There are three rings, at one, two and three thirds of the width. For width 1.5,
            // ringGrowth is 3, so the rings hold 2, 5 and 8 copies at radii 0.5, 1.0 and 1.5,
            // which makes 15 glyph copies and 60 vertices.
            for (int i = 1; i <= 3; i++) {
                float d = subDistance * i;
                float v = subDistanceV * i;
                float step = 2f * Mathf.PI / ringCopies;
                // Odd rings start half a step around, so their copies fall between those of the
                // even ring. For the first ring of 2 copies, that puts them at 90 and 270 degrees.
                float angle = (i % 2) * step * 0.5f;

                for (int j = 0; j < ringCopies; j++) {
                    var offset = new Vector3(d * Mathf.Cos(angle),
                        v * Mathf.Sin(angle), 0);
                    int oldCount = vertex.size;
                    // Populate adds one unbolded quad at the character's size; the loop below
                    // shifts only the vertices it just added.
                    RenderUtils.Populate(vertex, font, ch, size, 1, outlineColor, false, italic);
                    //bold
                    for (int k = oldCount; k < vertex.size; k++) {
                        UIVertex uiVertex = vertex[k];
                        uiVertex.position += offset;
                        vertex[k] = uiVertex;
                    }

                    angle += step;
                }

                ringCopies += ringGrowth;
            }
        }


        // 如果是1~2个像素的描边，那么使用上下左右4个方向的方式增加粗体
        private static void ApplyOutline5(BetterList<UIVertex> vertex, IFont font, char ch, int size,
            bool italic, float outlineBorder, Color outlineColor) {
            float distanceX = outlineBorder;
            float distanceY = outlineBorder;

            // These are four diagonal offsets of the full width. Because DistanceOffset[4] stays
            // zero, the loop also adds one unshifted copy, giving five quads in all.
            DistanceOffset[0] = new Vector2(distanceX, -distanceY);
            DistanceOffset[1] = new Vector2(distanceX, distanceY);
            DistanceOffset[2] = new Vector2(-distanceX, distanceY);
            DistanceOffset[3] = new Vector2(-distanceX, -distanceY);

            foreach (Vector2 offset in DistanceOffset) {
                var v = new Vector3(offset.x, offset.y, 0);
                int oldCount = vertex.size;

                RenderUtils.Populate(vertex, font, ch, size, 1, outlineColor, false, italic);

                for (int k = oldCount; k < vertex.size; k++) {
                    UIVertex uiVertex = vertex[k];
                    uiVertex.position += v;
                    vertex[k] = uiVertex;
                }
            }
        }


        /// <summary>
        /// Adds the character's rectangle position, its vertical offset and its baseline to every
        /// vertex from startIdx onward. This turns glyph-local coordinates into layout positions.
        /// </summary>
        private static void ApplyBaseline(Character character, BetterList<UIVertex> vertex, int startIdx) {
            //偏移，和上下标,以及原本矩形位置
            float yOffset = character.GetYOffset();
            var offsetV = Vector3.up * character.Baseline;
            for (int i = startIdx; i < vertex.size; i++) {
                var uiVertex = vertex[i];
                //向上偏
                uiVertex.position += (Vector3)character.RectExtents.position + Vector3.up * yOffset + offsetV;
                vertex[i] = uiVertex;
            }
        }
    }
}
