using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// The select list control. SelectIcon holds its radio icon (SpriteOne) and checkbox icon
    /// (SpriteTwo).
    /// </summary>
    public class SelectList : MonoBehaviour
    {
        public TwoSprite SelectIcon { get; set; }
    }
}
