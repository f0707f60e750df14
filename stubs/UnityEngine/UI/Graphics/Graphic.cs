// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private bool _raycastTarget = true;
        [NonSerialized] private bool _verticesDirty;
        [NonSerialized] private bool _materialDirty;
        [NonSerialized] private VertexHelper _lastMesh;
        [NonSerialized] internal bool Registered;

        protected Graphic()
        {
            useLegacyMeshGeneration = true;
        }

        public virtual Color color
        {
            get { return _color; }
            set
            {
                if (_color == value) return;
                _color = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget
        {
            get { return _raycastTarget; }
            set { _raycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        protected bool useLegacyMeshGeneration { get; set; }

        /// <summary>[host] The mesh of the last rebuild (null before the first).</summary>
        public VertexHelper LastMesh
        {
            get { return _lastMesh; }
        }

        internal bool IsDirty
        {
            get { return _verticesDirty || _materialDirty; }
        }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        /// <summary>
        /// Empty in this stub, so nothing is ever marked for layout rebuild here; Unity's Graphic
        /// marks its RectTransform through LayoutRebuilder.
        /// </summary>
        public virtual void SetLayoutDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
            _verticesDirty = true;
        }

        public virtual void SetMaterialDirty()
        {
            _materialDirty = true;
        }

        public Rect GetPixelAdjustedRect()
        {
            var rt = rectTransform;
            // Always the raw rect in this stub; Unity snaps it to pixels when the Graphic's canvas
            // is a pixel-perfect screen-space canvas.
            return rt == null ? new Rect(0f, 0f, 0f, 0f) : rt.rect;
        }

        /// <summary>[host] Populates the mesh now into a fresh VertexHelper, kept as <see cref="LastMesh"/>.</summary>
        public void Rebuild()
        {
            _verticesDirty = false;
            _materialDirty = false;
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            _lastMesh = vh;
        }

        // Asked after the rect check; the stand-in's raycast applies the ICanvasRaycastFilters itself.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            return true;
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin, 0f), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax, 0f), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax, 0f), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin, 0f), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            GraphicRegistry.Register(this);
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            GraphicRegistry.Unregister(this);
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            GraphicRegistry.Unregister(this);
            base.OnDestroy();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            SetVerticesDirty();
        }
    }
}
