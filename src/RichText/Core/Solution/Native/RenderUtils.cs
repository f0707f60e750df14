/*
 * Builds the quad or quads for one glyph from its CharacterInfo and appends them to a vertex list;
 * the outline renderer uses it for each outline copy. Positions are the glyph's metric box scaled
 * by sizeShrinkage, and UVs come from the font atlas. Italic is faked by shearing the quad, and
 * bold by stacking offset copies.
 */
#region Using

using RichText.Common;
using RichText.Core.Fnt;
using UnityEngine;

#endregion

namespace RichText.Core.Solution.Native {
    public static class RenderUtils {
        /// <summary>
        /// Pairs of x and y offsets, one pair per bold copy: left, right, down and up by a quarter
        /// unit.
        /// </summary>
        private static readonly float[] BoldOffset = {
            //旧mona字体加粗
            -0.25f, 0,
            0.25f, 0,
            0, -0.25f,
            0, 0.25f,
        };

        /// <summary>
        /// Appends four vertices, or sixteen when bold, in bottom-left, top-left, top-right,
        /// bottom-right order. Positions are relative to the glyph origin, and the caller moves
        /// them into place.
        /// </summary>
        public static void Populate(BetterList<UIVertex> vertex, IFont font, char ch, int size,
            float sizeShrinkage, Color color, bool bold, bool italic) {
            //尽可能少次的循环
            UIVertex vBL = UIVertex.simpleVert;
            UIVertex vTL = UIVertex.simpleVert;
            UIVertex vTR = UIVertex.simpleVert;
            UIVertex vBR = UIVertex.simpleVert;


            // GetCharInfo prepares the glyph first and throws if the font cannot supply it, so
            // nothing is appended in that case.
            CharacterInfo charInfo = font.GetCharInfo(ch, size);

            float xMin = charInfo.minX * sizeShrinkage;
            float yMin = charInfo.minY * sizeShrinkage;
            float xMax = charInfo.maxX * sizeShrinkage;
            float yMax = charInfo.maxY * sizeShrinkage;

            // The shear is a tenth of the quad height. A 20-unit tall glyph moves its top corners
            // 2 right and its bottom corners 2 left. The y shear is zero, so the y terms below
            // change nothing.
            float italicOffetX = (yMax - yMin) * 0.1f;
            float italicOffetY = 0;

            vBL.uv0 = charInfo.uvBottomLeft;
            vTL.uv0 = charInfo.uvTopLeft;
            vTR.uv0 = charInfo.uvTopRight;
            vBR.uv0 = charInfo.uvBottomRight;

            vBL.color = color;
            vTL.color = color;
            vTR.color = color;
            vBR.color = color;

            if (!bold) {
                if (!italic) {
                    vBL.position = new Vector3(xMin, yMin);
                    vTL.position = new Vector3(xMin, yMax);
                    vTR.position = new Vector3(xMax, yMax);
                    vBR.position = new Vector3(xMax, yMin);
                }
                else
                {
                    vBL.position = new Vector3(xMin - italicOffetX, yMin + italicOffetY);
                    vTL.position = new Vector3(xMin + italicOffetX, yMax + italicOffetY);
                    vTR.position = new Vector3(xMax + italicOffetX, yMax - italicOffetY);
                    vBR.position = new Vector3(xMax - italicOffetX, yMin - italicOffetY);
                }


                vertex.Add(vBL);
                vertex.Add(vTL);
                vertex.Add(vTR);
                vertex.Add(vBR);
            }
            else {
                // Four copies of the same quad, each nudged by one BoldOffset pair, thicken the
                // strokes. The italic shear is applied to every copy in the same way.
                for (int i = 0; i < 4; i++) {
                    float x = BoldOffset[i * 2];
                    float y = BoldOffset[i * 2 + 1];
                    if (!italic) {
                        vBL.position = new Vector3(xMin + x, yMin + y);
                        vTL.position = new Vector3(xMin + x, yMax + y);
                        vTR.position = new Vector3(xMax + x, yMax + y);
                        vBR.position = new Vector3(xMax + x, yMin + y);
                    }
                    else
                    {
                        vBL.position = new Vector3(xMin + x - italicOffetX, yMin + y + italicOffetY);
                        vTL.position = new Vector3(xMin + x + italicOffetX, yMax + y + italicOffetY);
                        vTR.position = new Vector3(xMax + x + italicOffetX, yMax + y - italicOffetY);
                        vBR.position = new Vector3(xMax + x - italicOffetX, yMin + y - italicOffetY);
                    }

                    vertex.Add(vBL);
                    vertex.Add(vTL);
                    vertex.Add(vTR);
                    vertex.Add(vBR);
                }
            }
        }
    }
}
