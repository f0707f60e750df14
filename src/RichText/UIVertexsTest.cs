/*
 * Draws 60 UIVertexs objects from a pool on every Update call, which Unity runs each frame and the
 * "test" context menu can also trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using RichText.Common;

namespace RichText
{
    public class UIVertexsTest : MonoBehaviour
    {
        /// <summary>
        /// The second callback empties the material, texture and vertex list of a pooled object.
        /// </summary>
        readonly ObjectPool<RichText.Core.Generator.UIVertexs> _vertexPool = new ObjectPool<RichText.Core.Generator.UIVertexs>(null, l =>
          {
              l.Mat       = null;
              l.MainTexture = null;
              l.Vertexs.Clear();
          });

        [ContextMenu("test")]
        public void Update()
        {
            for (int i = 0; i < 60; i++)
            {
                _vertexPool.Get();
            }
        }
    }
}
