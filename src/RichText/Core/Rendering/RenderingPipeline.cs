/*
 * Forwards each population call to every registered renderer in the order they were added, passing
 * the same characters and settings by reference. Add, Remove and Clear manage that ordered list.
 */
using System.Collections.Generic;
using RichText.Core.Generator;

namespace RichText.Core.Rendering {

    class RenderingPipeline : IRenderingPipeline {
        public List<IRenderer> Renderers { get; } = new List<IRenderer>();

        public void Add(IRenderer render) {
            // A renderer already present is not added again, so it never runs twice per call.
            if (Renderers.Contains(render)) return;
            Renderers.Add(render);
        }

        public void Remove(IRenderer render) {
            Renderers.Remove(render);
        }

        public IRenderer Get(int index) {
            // Throws ArgumentOutOfRangeException for an index outside the list.
            return Renderers[index];
        }

        public int Count() {
            return Renderers.Count;
        }

        public void Clear() {
            Renderers.Clear();
        }

        public void BeforePopulate() {
            for (int i = 0; i < Renderers.Count; i++) {
                Renderers[i].BeforePopulate();
            }
        }

        public void PopulateMesh(ref Character preCharacter, ref Character character, ref TextPopulatorSettings settings) {
            for (int i = 0; i < Renderers.Count; i++) {
                Renderers[i].PopulateMesh(ref preCharacter, ref character, ref settings);
            }
        }

        public void AfterPopulate() {
            for (int i = 0; i < Renderers.Count; i++) {
                Renderers[i].AfterPopulate();
            }
        }
    }
}
