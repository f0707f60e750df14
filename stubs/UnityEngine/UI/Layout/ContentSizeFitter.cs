// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode
        {
            Unconstrained = 0,
            MinSize = 1,
            PreferredSize = 2
        }

        [SerializeField] private FitMode _horizontalFit = FitMode.Unconstrained;
        [SerializeField] private FitMode _verticalFit = FitMode.Unconstrained;

        /// <summary>
        /// These setters only store the mode; Unity's also mark the layout dirty so the fit is
        /// redone.
        /// </summary>
        public FitMode horizontalFit { get => _horizontalFit; set => _horizontalFit = value; }
        public FitMode verticalFit { get => _verticalFit; set => _verticalFit = value; }

        public virtual void SetLayoutHorizontal()
        {
            HandleSelfFittingAlongAxis(0);
        }

        public virtual void SetLayoutVertical()
        {
            HandleSelfFittingAlongAxis(1);
        }

        private void HandleSelfFittingAlongAxis(int axis)
        {
            FitMode fitting = axis == 0 ? _horizontalFit : _verticalFit;
            RectTransform rect = transform as RectTransform;
            if (fitting == FitMode.Unconstrained || rect == null) return;
            LayoutPass.GetInputs(gameObject, axis, out float min, out float preferred, out _);
            float size = fitting == FitMode.MinSize ? min : preferred;
            rect.SetSizeWithCurrentAnchors(axis == 0 ? RectTransform.Axis.Horizontal : RectTransform.Axis.Vertical, size);
        }
    }
}
