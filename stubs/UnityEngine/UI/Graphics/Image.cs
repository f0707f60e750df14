// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.UI
{
    /// <summary>Mesh: one quad over the rect whatever the type. Preferred size = sprite rect size.</summary>
    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        [SerializeField] private Sprite _sprite;
        [SerializeField] private Type _type = Type.Simple;
        [SerializeField] private float _fillAmount = 1f;
        [SerializeField] private bool _preserveAspect;

        protected Image()
        {
        }

        public Sprite sprite
        {
            get { return _sprite; }
            set
            {
                if (ReferenceEquals(_sprite, value)) return;
                _sprite = value;
                SetAllDirty();
            }
        }

        public Type type
        {
            get { return _type; }
            set
            {
                if (_type == value) return;
                _type = value;
                SetVerticesDirty();
            }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set
            {
                value = Mathf.Clamp01(value);
                if (_fillAmount == value) return;
                _fillAmount = value;
                SetVerticesDirty();
            }
        }

        public bool preserveAspect
        {
            get { return _preserveAspect; }
            set
            {
                if (_preserveAspect == value) return;
                _preserveAspect = value;
                SetVerticesDirty();
            }
        }

        public virtual float minWidth
        {
            get { return 0f; }
        }

        public virtual float preferredWidth
        {
            get
            {
                // Uses the raw sprite rect width, and preferredHeight below uses the raw height
                // the same way; Unity divides by the image's pixelsPerUnit and, for Sliced or
                // Tiled images with borders, uses the border-based minimum size.
                return _sprite == null ? 0f : _sprite.rect.width;
            }
        }

        public virtual float flexibleWidth
        {
            get { return 0f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
        }

        public virtual float preferredHeight
        {
            get
            {
                return _sprite == null ? 0f : _sprite.rect.height;
            }
        }

        public virtual float flexibleHeight
        {
            get { return 0f; }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }
    }
}
