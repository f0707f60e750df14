/*
 * Checks the vector-drawn UI graphics by running one frame and reading back the vertex positions
 * of the last mesh each graphic built. It covers a polyline with miter, bevel and capped ends, its
 * hit test, and a selectable element's select events. It also covers a colour tape whose bar and
 * alpha strip depend on the colour, and a frame border whose strips both draw and take hits while
 * a fitter insets its content. Assertions compare exact vertex indices, so they depend on the
 * order in which each graphic emits its quads.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class GraphicsTests
    {
        /// <summary>
        /// Resetting the engine clears objects, selection and mesh state left by other tests.
        /// </summary>
        public GraphicsTests() => Engine.Reset();

        // Positions of the last mesh of g after a frame.
        static List<Vector2> Mesh(Graphic g)
        {
            // Meshes are rebuilt only during a frame, so one frame must run before LastMesh
            // reflects property changes made since the last call.
            Engine.RunFrames(1);
            return g.LastMesh.Vertices.Select(v => (Vector2)v.position).ToList();
        }

        [Fact]
        public void LineDrawsMiterBevelAndCapsHitsOnlyOnTheLineAndSelects()
        {
            var line = new GameObject("line").AddComponent<LineGraphic>();
            line.Thickness = 4;
            line.Points = new List<LinePoint> { new LinePoint(line, new Vector2(0, 0)), new LinePoint(line, new Vector2(10, 0)), new LinePoint(line, new Vector2(10, 10)) };
            // Setting Points resizes the rect to enclose the line, here 24 by 24 for a 10 by 10
            // path of thickness 4.
            Assert.Equal(new Vector2(24, 24), line.rectTransform.sizeDelta);
            var miter = Mesh(line);
            Assert.Equal(8, miter.Count);
            // The half-width is 2, so the corner at (10,0) gets its inner miter vertex at (8,2)
            // and its outer one at (12,-2).
            Assert.Equal(new Vector2(8, 2), miter[2]);
            Assert.Equal(new Vector2(12, -2), miter[3]);
            // Only the drawn band takes hits: (5,0) lies on the first segment, while (5,5) lies in
            // the open corner between the segments.
            Assert.True(line.IsRaycastLocationValid(new Vector2(5, 0), null));
            Assert.False(line.IsRaycastLocationValid(new Vector2(5, 5), null));

            line.Needcap = true;
            var capped = Mesh(line);
            // Caps add quads, doubling the count to 16, and move the first vertex back by the
            // half-width to (-2,-2).
            Assert.Equal(16, capped.Count);
            Assert.Equal(new Vector2(-2, -2), capped[0]);
            line.Needcap = false;
            line.JoinType = LineJoinType.Bevel;
            var bevel = Mesh(line);
            Assert.Equal(12, bevel.Count);
            // The bevel adds a joint quad that runs from the inner point (8,2) to the outer ends
            // of both legs, (10,-2) and (12,0), and closes back on (8,2).
            Assert.Equal(new[] { new Vector2(8, 2), new Vector2(10, -2), new Vector2(12, 0), new Vector2(8, 2) }, bevel.Take(4));

            // A sharp turn back degrades the miter to a bevel join.
            line.JoinType = LineJoinType.Miter;
            line.Points[2].Point = new Vector2(0, 1);
            // With the third point moved to (0,1) the path folds back on itself. A miter there
            // would reach far out, so the mesh falls back to the bevel's 12 vertices.
            Assert.Equal(12, Mesh(line).Count);
            line.Points = new List<LinePoint> { new LinePoint(line, Vector2.one) };
            // A single point forms no segment, so nothing is drawn and no location is a hit.
            Assert.Empty(Mesh(line));
            Assert.False(line.IsRaycastLocationValid(Vector2.one, null));

            var button = new GameObject("button").AddComponent<Line>();
            var seen = new List<string>();
            button.SelectEvent += () => seen.Add("select");
            button.DeselectEvent += () => seen.Add("deselect");
            // Selecting the element and then clearing the selection raises SelectEvent and then
            // DeselectEvent, once each.
            Pointer.Select(button.gameObject);
            Pointer.Select(null);
            Assert.Equal(new[] { "select", "deselect" }, seen);
        }

        [Fact]
        public void ColourTapeDrawsBarAndAlphaStrip()
        {
            var tape = new GameObject("tape").AddComponent<MainColorTape>();
            tape.rectTransform.sizeDelta = new Vector2(100, 100);
            tape.Color = new Color(1, 0, 0, 0.25f);
            var v = Mesh(tape);
            // Twelve vertices make three quads: the bar and the two parts of the alpha strip.
            Assert.Equal(12, v.Count);
            // The bar uses the colour at full alpha; the alpha of 0.25 only sets how the strip is
            // split.
            Assert.Equal(new Color(1, 0, 0, 1), (Color)tape.LastMesh.Vertices[0].color);
            // The bar fills the 100 by 100 rect above an 18-high strip, so its bottom is at -50 +
            // 18 = -32.
            Assert.Equal(new[] { new Vector2(-50, -32), new Vector2(-50, 50), new Vector2(50, 50), new Vector2(50, -32) }, v.Take(4));
            // White a quarter wide, black the rest, both 18 high at the bottom.
            Assert.Equal(new[] { new Vector2(-50, -50), new Vector2(-50, -32), new Vector2(-25, -32), new Vector2(-25, -50) }, v.Skip(4).Take(4));
            Assert.Equal(Color.white, (Color)tape.LastMesh.Vertices[4].color);
            // Vertex 10 is a corner of the black quad at the right edge, (50,-32).
            Assert.Equal(new Vector2(50, -32), v[10]);
            Assert.Equal(Color.black, (Color)tape.LastMesh.Vertices[8].color);

            tape.Outline = true;
            v = Mesh(tape);
            // The outline adds four quads (16 vertices); the first of them, at index 12, sits half
            // a unit outside the bottom edge.
            Assert.Equal(28, v.Count);
            Assert.Equal(new Vector2(-50, -50.5f), v[12]);
        }

        [Fact]
        public void FrameBorderDrawsItsStripsAndTheFitterInsetsContentByThemTimesFactors()
        {
            var frame = new GameObject("frame").AddComponent<FrameBorder>();
            frame.rectTransform.sizeDelta = new Vector2(200, 100);
            frame.BorderSize = new Vector4(20, 10, 20, 10);
            var content = new GameObject("content").AddComponent<RectTransform>();
            content.SetParent(frame.transform, false);
            var fitter = frame.gameObject.AddComponent<FrameBodySizeFitter>();
            fitter.TargetContent = content;
            fitter.Border = frame;
            fitter.BorderSizeLeftFactor = 0.25f;
            fitter.BorderSizeTopFactor = 2;
            // The fitter applies its insets during the frame, not when its fields are set.
            Engine.RunFrames(1);
            Assert.Equal(new Vector2(15, 10), content.offsetMin);
            Assert.Equal(new Vector2(-20, 0), content.offsetMax);
            // The content is 200 - 15 - 20 = 165 wide and 100 - 10 - 0 = 90 high.
            Assert.Equal(new Vector2(165, 90), content.rect.size);

            // The border draws and is hit only on its strips (left, bottom, right, top), not over the body.
            Assert.Equal(new[] { new Vector2(-100, -50), new Vector2(-80, 50), new Vector2(-80, -50), new Vector2(80, -40),
                new Vector2(80, -50), new Vector2(100, 50), new Vector2(-80, 40), new Vector2(80, 50) }, Mesh(frame).Where((v, i) => i % 2 == 0));
            // The point (-90,0) lies in the 20-wide left strip, and the frame is the only object
            // hit there.
            Assert.Equal(new[] { frame.gameObject }, Pointer.RaycastAll(new Vector2(-90, 0)).Select(hit => hit.gameObject));
            // The centre lies over the body, which is not part of any strip, so nothing is hit.
            Assert.Empty(Pointer.RaycastAll(Vector2.zero));

            // Not driven: switched off, or content that is not a direct child.
            fitter.DrivenContentLayout = false;
            fitter.BorderSizeLeftFactor = 0;
            // With driving off, the factor change is ignored and the left offset stays at 15.
            Engine.RunFrames(1);
            Assert.Equal(15, content.offsetMin.x);
            fitter.DrivenContentLayout = true;
            var holder = new GameObject("holder").AddComponent<RectTransform>();
            holder.SetParent(frame.transform, false);
            content.SetParent(holder, false);
            fitter.BorderSizeBotFactor = 1;
            // Content under an intermediate holder is not a direct child, so the new bottom factor
            // has no effect and the offsets are unchanged.
            Engine.RunFrames(1);
            Assert.Equal(new Vector2(15, 10), content.offsetMin);
        }
    }
}
