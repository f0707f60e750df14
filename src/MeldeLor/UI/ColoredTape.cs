using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Base of the colour tapes: draws straight bands as quads about the rect's centre, with an
    /// optional black outline round the rect.
    /// </summary>
    public abstract class ColoredTape : MaskableGraphic
    {
        [SerializeField]
        private bool _outline = false;

        /// <summary>
        /// Size of the rect the tape was last drawn in; the outline follows it.
        /// </summary>
        public Vector2 RectSize { get; protected set; }

        public bool Outline
        {
            get { return _outline; }
            set
            {
                _outline = value;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// A band of the given height centred on the line from → to, its corners in the order
        /// AddUIVertexQuad takes. Example: from (-50,0), to (50,0), height 10 give the corners
        /// (-50,-5), (-50,5), (50,5), (50,-5).
        /// </summary>
        protected UIVertex[] GetQuad(Vector2 from, Vector2 to, Color color, float height)
        {
            // The left-hand unit normal of from → to.
            Vector2 offset = new Vector2(from.y - to.y, to.x - from.x).normalized * height / 2;
            Vector2[] corners = { from - offset, from + offset, to + offset, to - offset };
            UIVertex[] quad = new UIVertex[4];
            for (int i = 0; i < quad.Length; i++)
            {
                UIVertex vertex = UIVertex.simpleVert;
                vertex.position = corners[i];
                vertex.color = color;
                quad[i] = vertex;
            }
            return quad;
        }

        /// <summary>
        /// One-unit black lines along the four edges of RectSize.
        /// </summary>
        protected void DrawOutline(VertexHelper vh)
        {
            Vector2 max = RectSize / 2;
            Vector2 min = -max;
            vh.AddUIVertexQuad(GetQuad(min, new Vector2(max.x, min.y), Color.black, 1));
            vh.AddUIVertexQuad(GetQuad(new Vector2(max.x, min.y), max, Color.black, 1));
            vh.AddUIVertexQuad(GetQuad(max, new Vector2(min.x, max.y), Color.black, 1));
            vh.AddUIVertexQuad(GetQuad(new Vector2(min.x, max.y), min, Color.black, 1));
        }
    }
}
