/*
 * Keeps every pagination setting in serialized fields and forwards it to an inner IPagination
 * obtained from a PaginationMgr, whose current implementation follows the page style. OnEnable
 * creates the previous and next buttons if missing, rebuilds the style child object when its name
 * no longer matches the style, pushes every setting into the inner pagination and hooks the
 * buttons to ToPrePage and ToNxtPage. Setters clamp Amount, DisplayAmount and Cur against each
 * other, skip work when the value is unchanged and keep the buttons' interactable state in step
 * with Cur. Because of ExecuteInEditMode, this also runs in the editor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    [ExecuteInEditMode]
    public class Pagination : MonoBehaviour, IPagination
    {
        public enum LayoutMode
        {
            Horizontal,
            Vertical,
        }

        public enum Style
        {
            None,
            Text,
            Image,
            ImageAndText,
        }

        /// <summary>
        /// Raised with the new page index whenever Cur takes a different clamped value; it is
        /// serializable, so listeners can be set in the Inspector.
        /// </summary>
        [Serializable]
        public class CurPageChangedEvent : UnityEvent<int>
        {
        }

        #region Component

        /// <summary>
        /// Public, so Unity serializes them; CreateBtns only builds a button whose field is null,
        /// which means buttons kept from an earlier enable are reused.
        /// </summary>
        [HideInInspector] public GameObject BtnPre;
        [HideInInspector] public GameObject BtnNxt;
        #endregion

        #region 其他成员

        public CurPageChangedEvent OnCurPageChanged
        {
            get { return _onCurPageChanged; }
            set { _onCurPageChanged = value; }
        }

        #endregion

        #region Serializable Property

        /// <summary>
        /// Corresponding Paging Pattern
        /// </summary>
        [SerializeField]
        private Style _style = Style.None;

        /// <summary>
        /// A change of style rebuilds the style object first, then InitPagination selects the
        /// matching inner pagination and replays all settings to it; setting the same value returns
        /// early.
        /// </summary>
        public Style PageStyle
        {
            get { return _style; }
            set
            {
                if (!SetPropertyUtility.SetStruct(ref _style, value))
                    return;

                // Update Style
                UpdateStyle();

                // Init
                InitPagination();
            }
        }

        /// <summary>
        /// Private and not marked SerializeField, so Unity does not save it and it starts at
        /// Horizontal after each load.
        /// </summary>
        private LayoutMode _layout;

        public LayoutMode Layout
        {
            get { return _layout; }
            set
            {
                if (!SetPropertyUtility.SetStruct(ref _layout, value))
                    return;
                RealPagination.Layout = value;
            }
        }

        [SerializeField]
        private int _amount = 4;

        /// <summary>
        /// Negative values are stored as 0. Shrinking pulls Cur and DisplayAmount down: going from
        /// 4 pages to 2 with Cur 3 leaves Cur at 1 and DisplayAmount at most 2. The Cur setter
        /// forwards Cur before Amount itself is forwarded.
        /// </summary>
        public int Amount
        {
            get { return _amount; }
            set
            {
                if (!SetPropertyUtility.SetStruct(ref _amount, Mathf.Max(0, value)))
                    return;

                // 通常这时候用户不会来管index，所以我们重置cur，动态限制cur
                Cur = Mathf.Min(Cur, Amount - 1);
                // 同样的限制显示页数量
                DisplayAmount = Mathf.Min(DisplayAmount, Amount);
                //sync change to gameObject
                RealPagination.Amount = Amount;
                UpdateInteractable();
            }
        }

        [SerializeField]
        private int _displayAmount = 2;

        public int DisplayAmount
        {
            get { return _displayAmount; }
            set
            {
                // Clamped into 0..Amount: with Amount 4, setting 6 stores 4 and setting -1 stores
                // 0.
                if (!SetPropertyUtility.SetStruct(ref _displayAmount, Mathf.Max(0, Mathf.Min(value, Amount))))
                    return;

                RealPagination.DisplayAmount = DisplayAmount;
                UpdateInteractable();
            }
        }

        /// <summary>
        /// Clamped into 0..Amount-1 with the upper bound applied last, so with Amount 0 the result
        /// is -1.
        /// </summary>
        public int Cur
        {
            get { return _cur; }
            set
            {
                int capValue = Mathf.Min(Mathf.Max(0, value), Amount - 1);
                if (SetPropertyUtility.SetStruct(ref _cur, capValue))
                {
                    // Listeners run before the inner pagination and the buttons are updated.
                    OnCurPageChanged?.Invoke(Cur);

                    RealPagination.Cur = Cur;
                    UpdateInteractable();
                }
                else
                {
                    // Reached when the capped value equals the stored one. If the requested value
                    // was out of range, for example 7 with Amount 4 and Cur 3, the inner
                    // pagination is sent the stored 3 again; repeating an in-range value sends
                    // nothing.
                    if (_cur != value)
                        RealPagination.Cur = Cur;
                }
            }
        }

        [SerializeField] private int _cur;

        [SerializeField] private Vector2 _cellSize = Vector2.one * 20f;

        public Vector2 CellSize
        {
            get { return _cellSize; }
            set
            {
                if (!SetPropertyUtility.SetStruct(ref _cellSize, value))
                    return;
                RealPagination.CellSize = value;
            }
        }

        [SerializeField] private float _spacing;

        public float Spacing
        {
            get { return _spacing; }
            set
            {
                if (!SetPropertyUtility.SetStruct(ref _spacing, value))
                    return;
                RealPagination.Spacing = value;
            }
        }

        [SerializeField] private Sprite _onSprite;

        public Sprite OnSprite
        {
            get { return _onSprite; }
            set
            {
                if (SetPropertyUtility.SetClass(ref _onSprite, value))
                    RealPagination.OnSprite = value;
            }
        }

        [SerializeField] private Sprite _offSprite;

        public Sprite OffSprite
        {
            get { return _offSprite; }
            set
            {
                if (SetPropertyUtility.SetClass(ref _offSprite, value))
                    RealPagination.OffSprite = value;
            }
        }

        [SerializeField] private Font _font;

        public Font Font
        {
            get { return _font; }
            set
            {
                if (SetPropertyUtility.SetClass(ref _font, value))
                    RealPagination.Font = value;
            }
        }

        [SerializeField] private FontStyle _fontStyle = FontStyle.Normal;

        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set
            {
                if (SetPropertyUtility.SetStruct(ref _fontStyle, value))
                    RealPagination.FontStyle = value;
            }
        }

        [SerializeField] private int _fontSize = 8;

        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                if (SetPropertyUtility.SetStruct(ref _fontSize, value))
                    RealPagination.FontSize = value;
            }
        }

        [SerializeField] private Color _fontColor = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);

        public Color FontColor
        {
            get { return _fontColor; }
            set
            {
                if (SetPropertyUtility.SetStruct(ref _fontColor, value))
                    RealPagination.FontColor = value;
            }
        }


        [SerializeField] private CurPageChangedEvent _onCurPageChanged = new CurPageChangedEvent();

        [SerializeField] private GameObject _styleGameObject;
        #endregion

        /// <summary>
        /// Resolved on every access, so it always returns whatever _paginationMgr.Cur holds at that
        /// moment, including after a style change.
        /// </summary>
        private IPagination RealPagination => _paginationMgr.Cur;

        private readonly PaginationMgr _paginationMgr;

        /// <summary>
        /// The manager is created in the constructor, so it exists before any setter or Unity event
        /// function can use RealPagination.
        /// </summary>
        protected Pagination()
        {
            _paginationMgr = new PaginationMgr(this);
        }

        void IPagination.Enter(GameObject owner) { }

        void IPagination.Exit() { }

        #region API

        /// <summary>
        /// BtnPre and BtnNxt call these through the listeners added in OnEnable; both delegate to
        /// the inner pagination.
        /// </summary>
        public void ToPrePage()
        {
            RealPagination.ToPrePage();
        }

        public void ToNxtPage()
        {
            RealPagination.ToNxtPage();
        }

        #endregion
        
        
        #region Event Functions

        /// <summary>
        /// Order matters here: the buttons must exist before UpdateInteractable sets them and
        /// before listeners are added, and the style object must be in place before InitPagination
        /// selects the inner pagination and replays the settings. A null font is replaced with the
        /// built-in Arial.
        /// </summary>
        private void OnEnable()
        {
            if (_font == null)
                _font = Resources.GetBuiltinResource<Font>("Arial.ttf");

            // Create Button
            CreateBtns();

            // Update Corresponding Style
            UpdateStyle();
            
            UpdateInteractable();
            
            // Init
            InitPagination();

            // Register Btns Events
            BtnPre.GetComponent<Button>().onClick.AddListener(ToPrePage);
            BtnNxt.GetComponent<Button>().onClick.AddListener(ToNxtPage);
        }//End

        /// <summary>
        /// Removing the listeners here keeps each enable from adding a second pair onto the same
        /// buttons.
        /// </summary>
        private void OnDisable()
        {
            // Unregister Btns Events
            BtnPre.GetComponent<Button>().onClick.RemoveListener(ToPrePage);
            BtnNxt.GetComponent<Button>().onClick.RemoveListener(ToNxtPage);
        }//End
        
        #endregion

        #region Private Function

        private void InitPagination()
        {
            _paginationMgr.SetStyle(gameObject, _style);

            RealPagination.Layout = Layout;
            RealPagination.Amount = Amount;
            RealPagination.DisplayAmount = DisplayAmount;
            RealPagination.Cur = Cur;
            RealPagination.CellSize = CellSize;
            RealPagination.Spacing= Spacing;
            RealPagination.OnSprite= OnSprite;
            RealPagination.OffSprite= OffSprite;
            RealPagination.Font = Font;
            RealPagination.FontSize = FontSize;
            RealPagination.FontStyle = FontStyle;
            RealPagination.FontColor = FontColor;
        }//End

        private void CreateBtns()
        {
            if (BtnPre == null)
                BtnPre = PaginationUtils.CreateLeftBtn(gameObject);
            if (BtnNxt == null)
                BtnNxt = PaginationUtils.CreateRightButton(gameObject);
        }//End

        /// <summary>
        /// Previous is disabled on the first page and next on the last: with Amount 4, Cur 0
        /// disables previous and Cur 3 disables next, and with Amount 1 both are disabled.
        /// </summary>
        private void UpdateInteractable()
        {
            if (BtnPre != null)
                BtnPre.GetComponent<Button>().interactable = (Cur != 0);
            if (BtnNxt != null)
                BtnNxt.GetComponent<Button>().interactable = (Cur != Amount - 1);
        }//End

        #region Style
        /// <summary>
        /// The style object's name records which style it was built for, so a missing object or a
        /// name for another style triggers a rebuild; otherwise nothing happens.
        /// </summary>
        private void UpdateStyle()
        {
            if (_styleGameObject == null || GetGameObjectStyle(_styleGameObject) != _style)
            {
                CreateStyle();
                RefreshSkin();
                return;
            }
        }//End

        private void CreateStyle()
        {
            if (_styleGameObject != null)
            {
                // DestroyImmediate works in edit mode as well as in play mode, and the old object
                // is gone before its replacement is created.
                UnityEngine.Object.DestroyImmediate(_styleGameObject);
                _styleGameObject = null;
            }
            _styleGameObject = CreateStyleGameObject(_style);
        }//End

        private void RefreshSkin()
        {

        }//End

        /// <summary>
        /// Reads the style back from the object's name using the PaginationUtils name constants. An
        /// unknown name throws ArgumentOutOfRangeException, so the style object has to keep the
        /// name its creator gave it.
        /// </summary>
        private Style GetGameObjectStyle(GameObject go)
        {
            switch (go.name)
            {
                case PaginationUtils.NoneStyle:
                    return Style.None;
                case PaginationUtils.TextStyle:
                    return Style.Text;
                case PaginationUtils.ImageStyle:
                    return Style.Image;
                case PaginationUtils.ImageAndTextStyle:
                    return Style.ImageAndText;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }//End

        /// <summary>
        /// Each creator receives this GameObject; a value outside the four cases throws.
        /// </summary>
        private GameObject CreateStyleGameObject(Style style)
        {
            switch (style)
            {
                case Style.None:
                    return NoneStyleCreator.Create(gameObject);
                case Style.Text:
                    return TextStyleCreator.Create(gameObject);
                case Style.Image:
                    return ImageStyleCreator.Create(gameObject);
                case Style.ImageAndText:
                    return ImageAndTextStyleCreator.Create(gameObject);
            }
            throw new ArgumentOutOfRangeException();
        }//End
        #endregion

        #endregion
    }
}
