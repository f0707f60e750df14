/*
 * Draws a colour swatch as a UI mesh. The top band shows the colour at full opacity, and below it
 * a strip is split into a white part and a black part whose boundary shows the colour's alpha.
 * Setting Color stores it and calls OnEnable again, and an outline is added when Outline is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class MainColorTape : ColoredTape
    {
        [SerializeField]
        private Color _Color = Color.white;

        public Color Color
        {
            get { return _Color; }
            set
            {
                _Color = value;
                OnEnable();
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();

            RectSize = GetPixelAdjustedRect().size;

            float height = RectSize.y;
            float width = RectSize.x;
            // stepHeight, 18 percent of the rect height, is passed to the two lower quads, and
            // height minus it goes to the top one; a height of 100 gives 18 and 82.
            float stepHeight = height * 0.18f;
            float stepHalfHeight = stepHeight / 2;

            Vector2 pos1 = new Vector2(-width / 2, +stepHalfHeight);
            Vector2 pos2 = pos1 + new Vector2(width, 0);

            Vector2 pos3 = pos1 - new Vector2(0, height / 2);
            Vector2 pos4 = pos3 + new Vector2(width, 0);
            // pos5 sits alpha times the width in from the left edge. With width 200 and alpha
            // 0.25, pos5.x is 100 - 150 = -50, so white spans 50 and black spans 150.
            Vector2 pos5 = pos4 - new Vector2((1 - Color.a) * width, 0);


            // Alpha is forced to 1 here so the top band shows the colour fully opaque; alpha is
            // shown only by the strip below.
            vh.AddUIVertexQuad(GetQuad(pos1, pos2, new Color(Color.r, Color.g, Color.b, 1f), height - stepHeight));
            vh.AddUIVertexQuad(GetQuad(pos3, pos5, Color.white, stepHeight));
            vh.AddUIVertexQuad(GetQuad(pos5, pos4, Color.black, stepHeight));

            if (Outline)
                DrawOutline(vh);
        }
    }
}
