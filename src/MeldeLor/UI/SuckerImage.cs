using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// The colour sucker's icon. As a raycast target it is what the pointer hits, so the
    /// ColorSucker beside it receives the click that starts sampling.
    /// </summary>
    public class SuckerImage : Image
    {
    }
}
