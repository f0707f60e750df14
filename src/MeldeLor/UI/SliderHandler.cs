/*
 * Draws two small black arrowheads pointing inward at the rect's origin, one on each side at
 * distance from the centre. Each arrowhead is built from four vertices added as one quad.
 */
using UnityEngine;
using UnityEngine.UI;


namespace MeldeLor.UI
{
    public class SliderHandler : MaskableGraphic
    {
        public float arrowSize = 5f;

        public float distance = 5f;

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();

            // With arrowSize 5 and distance 5, the right arrow's tip is at (5, 0) and its base
            // runs along x=10 from y=-2.5 to 2.5.
            Vector3 core0 = new Vector3(distance, 0);
            Vector3 core1 = new Vector3(distance + arrowSize, -arrowSize / 2);
            Vector3 core2 = new Vector3(distance + arrowSize, 0);
            Vector3 core3 = new Vector3(distance + arrowSize, arrowSize / 2);

            var vertice0 = GetUIVertex(core0, Color.black);
            var vertice1 = GetUIVertex(core1, Color.black);
            var vertice2 = GetUIVertex(core2, Color.black);
            var vertice3 = GetUIVertex(core3, Color.black);


            // The left arrow mirrors the right one in x.
            Vector3 loc0 = new Vector3(-core0.x, core0.y);
            Vector3 loc1 = new Vector3(-core1.x, core1.y);
            Vector3 loc2 = new Vector3(-core2.x, core2.y);
            Vector3 loc3 = new Vector3(-core3.x, core3.y);

            var verticeLoc0 = GetUIVertex(loc0, Color.black);
            var verticeLoc1 = GetUIVertex(loc1, Color.black);
            var verticeLoc2 = GetUIVertex(loc2, Color.black);
            var verticeLoc3 = GetUIVertex(loc3, Color.black);

            vh.AddUIVertexQuad(new UIVertex[] { vertice0, vertice1, vertice2, vertice3 });
            // The mirrored vertices are added in the order 0, 3, 2, 1 so the flipped triangles
            // keep the same winding as the right quad.
            vh.AddUIVertexQuad(new UIVertex[] { verticeLoc0, verticeLoc3, verticeLoc2, verticeLoc1 });
        }

        /// <summary>
        /// Only position and colour are set; the vertex's other fields keep their zero values.
        /// </summary>
        public UIVertex GetUIVertex(Vector2 point, Color color0)
        {
            return new UIVertex
            {
                position = point,
                color = color0
            };
        }
    }
}
