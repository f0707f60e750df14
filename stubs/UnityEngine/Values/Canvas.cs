// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using UnityEngine.StandIn;

namespace UnityEngine
{
    // A root Canvas covers the screen: world space = screen pixels, origin bottom-left.
    public sealed class Canvas : Behaviour
    {
        private static Material _defaultMaterial;

        // Canvas units per screen pixel; text graphics lay out at this many pixels per unit.
        public float scaleFactor { get; set; } = 1f;

        public static Material GetDefaultCanvasMaterial()
        {
            if (_defaultMaterial == null)
            {
                _defaultMaterial = new Material();
                _defaultMaterial.name = "Default UI Material";
            }
            return _defaultMaterial;
        }

        public static void ForceUpdateCanvases()
        {
            Engine.ForceUpdateCanvases();
        }

        private void Awake()
        {
            FitScreen();
        }

        private void OnEnable()
        {
            FitScreen();
        }

        private void FitScreen()
        {
            var rt = transform as RectTransform;
            if (rt == null || rt.parent != null)
            {
                return;
            }
            float w = Engine.ScreenWidth;
            float h = Engine.ScreenHeight;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(w, h);
            rt.position = new Vector3(w / 2f, h / 2f, 0f);
        }
    }
}
