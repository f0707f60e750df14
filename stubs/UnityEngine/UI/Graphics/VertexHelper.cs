// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper : IDisposable
    {
        private readonly List<UIVertex> _vertices = new List<UIVertex>();
        private readonly List<int> _indices = new List<int>();

        public VertexHelper()
        {
        }

        public int currentVertCount
        {
            get { return _vertices.Count; }
        }

        public int currentIndexCount
        {
            get { return _indices.Count; }
        }

        /// <summary>[host] The vertices in add order.</summary>
        public IReadOnlyList<UIVertex> Vertices
        {
            get { return _vertices; }
        }

        public void Clear()
        {
            _vertices.Clear();
            _indices.Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = _vertices[i];
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            // Only position, color and uv0 are set; Unity's overload also fills in a default
            // normal and tangent.
            _vertices.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            _indices.Add(idx0);
            _indices.Add(idx1);
            _indices.Add(idx2);
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = _vertices.Count;
            for (int i = 0; i < 4; i++)
            {
                _vertices.Add(verts[i]);
            }
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
