using System.Collections.Generic;
using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Marker;
using RichText.Core.Metadata;
using UnityEngine;

namespace RichText.Core.Rendering
{
    /// <summary>
    /// Renderer.
    /// </summary>
    public interface IRenderer
    {
        /// <summary>
        /// Gets the vertexs.
        /// </summary>
        /// <value>The vertexs.</value>
        IList<UIVertexs> Vertexs { get; }

        /// <summary>
        /// Befores the populate.
        /// </summary>
        void BeforePopulate();

        /// <summary>
        /// Populates the mesh.
        /// </summary>
        /// <param name="preCharacter">Pre character.</param>
        /// <param name="character">Character.</param>
        /// <param name="settings">Settings.</param>
        void PopulateMesh(ref Character preCharacter, ref Character character, ref TextPopulatorSettings settings);

        /// <summary>
        /// Afters the populate.
        /// </summary>
        void AfterPopulate();
    }
}
