/*
 * Tests small UI parts one at a time: a raycast-only graphic, the slider handler's arrow mesh, the
 * item data list, the change-only property setter and the editor OnValidate helper. xUnit builds a
 * new class instance for each test, so the constructor's Engine.Reset runs before every one. The
 * nested types are fixtures: Item is bare item data, and the three validate classes give the
 * helper a plain, an overriding and a hiding OnValidate to choose between.
 */
using System;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class SmallPartsTests
    {
        public SmallPartsTests()
        {
            Engine.Reset();
        }

        /// <summary>
        /// Item data with settable members only; Clone is MemberwiseClone, a shallow copy.
        /// </summary>
        private class Item : IItemData
        {
            public string Name { get; set; }
            public Vector2 Index { get; set; }
            public Sprite Icon { get; set; }
            public string Text { get; set; }
            public TextAnchor Align { get; set; }
            public Color BackgroundColor { get; set; }
            public Color TextColor { get; set; }

            public object Clone()
            {
                return MemberwiseClone();
            }
        }

        /// <summary>
        /// Counts calls to its own OnValidate, so a test can see which declaration the helper
        /// reached.
        /// </summary>
        private class WithValidate : UIBehaviour
        {
            public int Calls;

            protected virtual void OnValidate()
            {
                Calls++;
            }
        }

        private class OverrideValidate : WithValidate
        {
            public int OwnCalls;

            // Reaches the base through the helper, as an override does; the count stops a helper
            // that dispatches back here from recursing for ever.
            protected override void OnValidate()
            {
                if (OwnCalls++ == 0) UnityEditorUtils.InvokeEditorOnValidate(this);
            }
        }

        /// <summary>
        /// Hides the base method with new instead of overriding it, so the two declarations are
        /// separate methods and count into separate fields.
        /// </summary>
        private class DerivedValidate : WithValidate
        {
            public int OwnCalls;

            protected new void OnValidate()
            {
                OwnCalls++;
            }
        }

        [Fact]
        public void EmptyForRaycastDrawsNothingButCatchesRaycasts()
        {
            // The canvas carries a GraphicRaycaster because the raycast below only finds graphics
            // under such a raycaster.
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<GraphicRaycaster>();
            var go = UICreator.CreateUIObject("Empty", canvas);
            var graphic = go.AddComponent<EmptyForRaycast>();
            // The mesh is read after one frame; it has no vertices, yet the raycast at the
            // object's centre still reports the object.
            Engine.RunFrames(1);
            Assert.Equal(0, graphic.LastMesh.currentVertCount);
            Assert.Contains(Pointer.RaycastAll(Pointer.CenterOf(go)), r => r.gameObject == go);
        }

        [Fact]
        public void SliderHandlerDrawsTwoMirroredBlackArrows()
        {
            var go = UICreator.CreateUIElementRoot("Handler", new Vector2(40, 20));
            var handler = go.AddComponent<SliderHandler>();
            handler.Rebuild();
            var mesh = handler.LastMesh;
            // Each arrow is four points, a tip and three on its base, drawn as two triangles: 8
            // vertices and 4 x 3 = 12 indices.
            Assert.Equal(8, mesh.currentVertCount);
            Assert.Equal(12, mesh.currentIndexCount);
            var points = mesh.Vertices.Select(v => (Vector2)v.position).ToArray();
            // In the 40 x 20 rect the right arrow's tip is at x 5 and its base at x 10, spanning y
            // -2.5 to 2.5; each left point is the matching right point with both coordinates
            // negated.
            Assert.Equal(new[]
            {
                new Vector2(5, 0), new Vector2(10, -2.5f), new Vector2(10, 0), new Vector2(10, 2.5f),
                new Vector2(-5, 0), new Vector2(-10, 2.5f), new Vector2(-10, 0), new Vector2(-10, -2.5f)
            }, points);
            Assert.All(mesh.Vertices, v => Assert.Equal((Color32)Color.black, v.color));
        }

        [Fact]
        public void ItemDataListKeepsOrderWithoutDuplicates()
        {
            var list = new ItemDataList();
            // On an empty list Get returns null and Remove false rather than throwing; only a
            // filled list rejects an index out of range, as the y of 3 below shows.
            Assert.Null(list.Get(Vector2.zero));
            Assert.False(list.Remove(Vector2.zero));
            Assert.Throws<ArgumentNullException>(() => list.Add(null));
            var a = new Item();
            var b = new Item();
            Assert.True(list.Add(a));
            Assert.True(list.Add(b));
            // Adding a again is refused although b, with every field equal to a, was accepted, so
            // duplicates are found by instance and not by value.
            Assert.False(list.Add(a));
            // A y of 1.7 reaches the second of two items instead of throwing, so a fractional
            // index is not rounded up to 2.
            Assert.Same(b, list.Get(new Vector2(0, 1.7f)));
            Assert.Throws<ArgumentOutOfRangeException>(() => list.Get(new Vector2(0, 3)));
            Assert.True(list.Remove(new Vector2(0, 1)));
            Assert.Same(b, list.Get(Vector2.zero));
            Assert.True(list.Clear());
            Assert.Equal(0, list.Count);
        }

        [Fact]
        public void PropertyComparerSetsOnlyOnChange()
        {
            var value = 1;
            var seen = 0;
            // An equal value returns false without calling the callback.
            Assert.False(PropertyComparer.SetProperty(ref value, 1, v => seen = -1));
            Assert.Equal(0, seen);
            var before = 0;
            // The callback reads value through the closure and finds 1, so it runs with the new
            // value before the field is written: seen 2, before 1, value 2 afterwards.
            Assert.True(PropertyComparer.SetProperty(ref value, 2, v => { seen = v; before = value; }));
            Assert.Equal((2, 1, 2), (seen, before, value));
        }

        [Fact]
        public void InvokeEditorOnValidateCallsTheNearestBaseOne()
        {
            var derived = new GameObject("Derived").AddComponent<DerivedValidate>();
            UnityEditorUtils.InvokeEditorOnValidate(derived);
            Assert.Equal((1, 0), (derived.Calls, derived.OwnCalls));
            var plain = new GameObject("Plain").AddComponent<WithValidate>();
            UnityEditorUtils.InvokeEditorOnValidate(plain);
            Assert.Equal(0, plain.Calls);
            var over = new GameObject("Override").AddComponent<OverrideValidate>();
            UnityEditorUtils.InvokeEditorOnValidate(over);
            Assert.Equal((1, 0), (over.Calls, over.OwnCalls));
        }
    }
}
