/*
 * Get and Claim hand holders of a material, a texture and a vertex list out of and back into a
 * static pool, whose reset callback clears all three so a reused holder carries no old data.
 */
namespace RichText.Core.Generator
{
    using global::RichText.Common;
    using UnityEngine;
    using UnityEngine.Events;

    public class UIVertexs
    {
        public Material Mat { get; set; }
        public Texture MainTexture { get; set; }
        
        public BetterList<UIVertex> Vertexs = new BetterList<UIVertex>(32);
        
        public const int MaxVertexCount = 4096;

        static readonly ObjectPool<UIVertexs> Pool = new ObjectPool<UIVertexs>(null, l =>
        {
            l.Mat = null;
            l.MainTexture = null;
            l.Vertexs.Clear();
        });

        public static UIVertexs Get()
        {
            return Pool.Get();
        }

        public static void Claim(UIVertexs vertexs)
        {
            Pool.Release(vertexs);
        }
    }
}
