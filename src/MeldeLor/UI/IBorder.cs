/*
 * Contract for a border that fills a VertexHelper and hit-tests local points.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public interface IBorder
    {
        void Generate(VertexHelper vh);

        bool IsRaycast(Vector2 local);
    }
}
