/*
 * Base renderer that groups the vertices of visible characters into pooled batches, one per
 * consecutive run of characters sharing a material and texture. Subclasses choose the material and
 * texture for each character and write its vertices. BeforePopulate returns the previous pass's
 * batches to the pool before a new pass.
 */
using System.Collections.Generic;
using RichText.Core.Generator;
using RichText.Common;
using UnityEngine;

namespace RichText.Core.Rendering {

    public class Renderer : IRenderer {
        /// <summary>
        /// The callback clears the material, texture and vertices, so a reused batch carries
        /// nothing over from its last use.
        /// </summary>
        private readonly ObjectPool<UIVertexs> _vertexPool = new ObjectPool<UIVertexs>(null, l => {
            l.Mat = null;
            l.MainTexture = null;
            l.Vertexs.Clear();
        });

        public IList<UIVertexs> Vertexs { get; } = new List<UIVertexs>();

        public void BeforePopulate() {
            for (int i = 0; i < Vertexs.Count; i++)
                _vertexPool.Release(Vertexs[i]);
            Vertexs.Clear();
        }

        public void PopulateMesh(ref Character preCharacter, ref Character character, ref TextPopulatorSettings settings) {
            // Characters below code 32, such as control characters and the zero terminator,
            // produce no geometry.
            if (character.Ch < 32) return;
            OnPopulateRenderingInfo(ref character, ref settings, out var mat, out var mainTexture);
            var currVertex = GetCurrentVertex(mat, mainTexture);
            OnPopulateMesh(ref preCharacter, ref character, currVertex.Vertexs, ref settings);
        }

        public void AfterPopulate() { }

        protected virtual void OnPopulateRenderingInfo(ref Character character, ref TextPopulatorSettings settings, out Material mat,
            out Texture mainTexture) {
            mat = null;
            mainTexture = null;
        }

        protected virtual void OnPopulateMesh(ref Character preCharacter, ref Character character, BetterList<UIVertex> vertex, ref TextPopulatorSettings settings) { }

        private UIVertexs GetCurrentVertex(Material mat, Texture tex) {
            if (Vertexs.Count == 0) return CreateVertexs(mat, tex);

            var currVertex = Vertexs[Vertexs.Count - 1];
            // The last batch is reused only when it has room below MaxVertexCount and the same
            // material and texture, so switching back to an earlier material starts a new batch.
            if (currVertex.Vertexs.size < UIVertexs.MaxVertexCount && currVertex.Mat == mat && currVertex.MainTexture == tex) return currVertex;

            return CreateVertexs(mat, tex);
        }

        private UIVertexs CreateVertexs(Material mat, Texture tex) {
            var vertexs = _vertexPool.Get();
            vertexs.Mat = mat;
            vertexs.MainTexture = tex;
            Vertexs.Add(vertexs);
            return vertexs;
        }

    }

}
