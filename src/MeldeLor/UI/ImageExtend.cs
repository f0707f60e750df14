using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Extension of an Image; SourceImage keeps the sprite the skin gave it.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class ImageExtend : MonoBehaviour
    {
        public Sprite SourceImage { get; set; }
    }
}
