using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Default sizes and colours of the created controls.
    /// </summary>
    public static class UIConfig
    {
        public const float ThinHeight = 20f;

        public static readonly Vector2 ThickElementSize = new Vector2(160f, 30f);

        public static readonly Color DefaultSelectableColor = Color.white;

        public static readonly Color PanelColor = new Color(1f, 1f, 1f, 0.392f);
    }
}
