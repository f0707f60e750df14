// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        [SerializeField] private bool _ignoreLayout;
        [SerializeField] private float _minWidth = -1;
        [SerializeField] private float _minHeight = -1;
        [SerializeField] private float _preferredWidth = -1;
        [SerializeField] private float _preferredHeight = -1;
        [SerializeField] private float _flexibleWidth = -1;
        [SerializeField] private float _flexibleHeight = -1;
        [SerializeField] private int _layoutPriority = 1;

        /// <summary>
        /// These setters only store the value. Unity's LayoutElement also marks the layout for
        /// rebuild when a value changes.
        /// </summary>
        public virtual bool ignoreLayout { get => _ignoreLayout; set => _ignoreLayout = value; }
        public virtual float minWidth { get => _minWidth; set => _minWidth = value; }
        public virtual float minHeight { get => _minHeight; set => _minHeight = value; }
        public virtual float preferredWidth { get => _preferredWidth; set => _preferredWidth = value; }
        public virtual float preferredHeight { get => _preferredHeight; set => _preferredHeight = value; }
        public virtual float flexibleWidth { get => _flexibleWidth; set => _flexibleWidth = value; }
        public virtual float flexibleHeight { get => _flexibleHeight; set => _flexibleHeight = value; }
        public virtual int layoutPriority { get => _layoutPriority; set => _layoutPriority = value; }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }
    }
}
