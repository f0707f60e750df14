using System;
using RichText.Core.Fnt;
using RichText.Core.Generator;
using RichText.Core.Marker;
using RichText.Core.Metadata;
using UnityEngine;

namespace RichText.Core.Rendering
{
    /// <summary>
    /// Rendering pipeline.
    /// </summary>
    public interface IRenderingPipeline
    {
        /// <summary>
        /// 添加渲染器
        /// </summary>
        /// <param name="render">Render.</param>
        void Add(IRenderer render);

        /// <summary>
        /// 移除渲染器
        /// </summary>
        /// <param name="render">Render.</param>
        void Remove(IRenderer render);

        /// <summary>
        /// 获得
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="index">Index.</param>
        IRenderer Get(int index);

        /// <summary>
        /// Count this instance.
        /// </summary>
        int Count();

        /// <summary>
        /// Clear this instance.
        /// </summary>
        void Clear();

        /// <summary>
        /// 填充Mesh之前
        /// </summary>
        void BeforePopulate();

        /// <summary>
        /// 填充Mesh
        /// </summary>
        /// <param name="preCharacter">Pre character.</param>
        /// <param name="character">Character.</param>
        /// <param name="settings">Settings.</param>
        void PopulateMesh(ref Character preCharacter, ref Character character, ref TextPopulatorSettings settings);

        /// <summary>
        /// 填充Mesh之后
        /// </summary>
        void AfterPopulate();
    }
}
