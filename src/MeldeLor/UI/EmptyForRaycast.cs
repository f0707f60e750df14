/*
 * A graphic whose mesh is always cleared, so it draws nothing; as a MaskableGraphic it can still
 * be a raycast target for UI input.
 */
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class EmptyForRaycast : MaskableGraphic
    {
        protected EmptyForRaycast()
        {
            useLegacyMeshGeneration = false;
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}
