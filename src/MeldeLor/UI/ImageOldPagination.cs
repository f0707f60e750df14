/*
 * Shows one dot toggle per page inside a scroll view sized to DisplayAmount dots. Update keeps one
 * toggle per page and switches on only the one for Cur. Setting Cur also forwards it to the proxy
 * and moves DisplayIndex, the first visible dot, which hands a target position to the
 * StepScrollRect. ToPrePage and ToNxtPage step Cur and shift the visible window in groups of
 * DisplayAmount. Layout, FontStyle, FontSize and FontColor are only stored, and Font ignores
 * assignment.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI {
    internal class ImageOldPagination : IPagination {
        private ToggleGroup _toggleGroup;
        private GameObject _togglePrefab;

        private int _pageAmount;
        private int _cur;
        private int _displayPageAmount;

        private Vector2 _cellSize;
        private float _spacing;

        private Sprite _onSprite;
        private Sprite _offSprite;
        private GridLayoutGroup _gridLayoutGroup;

        private RectTransform _transform;
        private RectTransform _contentTransform;

        private StepScrollRect _stepScrollRect;

        private int _displayIndex;

        private readonly IPagination _proxy;

        private Font _font;

        public ImageOldPagination([NotNull] IPagination proxy) {
            this._proxy = proxy;
        }

        private void Init(GameObject owner) {
            var go = PaginationUtils.GetStyleGameObject(owner, Pagination.Style.Image);

            _transform = go.gameObject.GetComponent<RectTransform>();

            _contentTransform = _transform.transform.Find("Scroll View/Viewport/Content").GetComponent<RectTransform>();

            _toggleGroup = go.GetComponentInChildren<ToggleGroup>(true);
            if (_toggleGroup == null)
                throw new System.NullReferenceException("_toggleGroup");

            _togglePrefab = _toggleGroup.transform.Find("Toggle").gameObject;
            if (_togglePrefab == null)
                throw new System.NullReferenceException("_togglePrefab");

            _gridLayoutGroup = go.GetComponentInChildren<GridLayoutGroup>(true);
            if (_gridLayoutGroup == null)
                throw new System.NullReferenceException("_gridLayoutGroup");

            Transform scrollTransform = _transform.transform.Find("Scroll View");
            _stepScrollRect = scrollTransform.gameObject.GetComponent<StepScrollRect>();

            _toggles = go.GetComponentsInChildren<Toggle>().ToList();
        }

        public int Cur {
            get { return _cur; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _cur, value))
                    return;

                _proxy.Cur = value;

                Update();

                // Runs after Update so the window follows the group Cur now falls in; ToPrePage
                // and ToNxtPage may override it straight after.
                DisplayIndex = GetDisplayIndex();
            }
        }

        public int DisplayAmount {
            get { return _displayPageAmount; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _displayPageAmount, value))
                    return;

                UpdateLayout();
            }
        }

        public Pagination.LayoutMode Layout { get; set; }

        public int Amount {
            get { return _pageAmount; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _pageAmount, value))
                    return;

                Update();
                UpdateLayout();
            }
        }

        public Vector2 CellSize {
            get { return _cellSize; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _cellSize, value))
                    return;

                UpdateLayout();
            }
        }

        public float Spacing {
            get { return _spacing; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _spacing, value))
                    return;

                UpdateLayout();
            }
        }

        public Sprite OnSprite {
            get { return _onSprite; }
            set {
                if (SetPropertyUtility.SetClass(ref _onSprite, value))
                    UpdateSprite();
            }
        }

        public Sprite OffSprite {
            get { return _offSprite; }
            set {
                if (SetPropertyUtility.SetClass(ref _offSprite, value))
                    UpdateSprite();
            }
        }

        /// <summary>
        /// Assignments are dropped and _font is never set, so the getter returns null.
        /// </summary>
        public Font Font {
            get { return _font; }
            set {
                //do nothing. old style pagination has no font style
            }
        }

        public FontStyle FontStyle { get; set; }

        public int FontSize { get; set; }

        public Color FontColor { get; set; }

        /// <summary>
        /// Clamps to 0..Amount - DisplayAmount, then moves the scroll target left by one cell plus
        /// spacing per index, keeping the current y. With cell width 40, spacing 10 and index 3, x
        /// = -150; an index of 0 or less leaves x at 0.
        /// </summary>
        private int DisplayIndex {
            get { return _displayIndex; }
            set {
                value = Mathf.Max(0, value);
                value = Mathf.Min(value, Amount - DisplayAmount);

                if (!SetPropertyUtility.SetStruct(ref _displayIndex, value))
                    return;

                float x = 0;

                if (_displayIndex > 0)
                    x = -(_displayIndex*CellSize.x + _displayIndex*Spacing);

                _stepScrollRect.TargetPosition =
                    new Vector2(x, _stepScrollRect.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        private List<Toggle> _toggles = new List<Toggle>();

        public void Enter(GameObject owner) {
            Init(owner);
            Update();
            UpdateLayout();
        }

        public void Exit() {
            // Only the list is cleared; the toggle objects are not destroyed here.
            _toggles.Clear();
        }

        /// <summary>
        /// This check keeps the modulo and division below from dividing by zero.
        /// </summary>
        public void ToPrePage() {
            if (DisplayAmount == 0) {
                return;
            }
            
            // Inside the first group a single step back is enough, because the Cur setter already
            // slides the window to 0.
            if (Cur < DisplayAmount) {
                Cur--;
                return;
            }

            // Here groups count back from the last page. When Cur is a whole number of groups
            // before it, the step jumps a full group and the window ends at the new Cur: with
            // Amount 10, DisplayAmount 3 and Cur 9, Cur becomes 6 and the window shows 4..6.
            if ((Amount - 1 - Cur)%DisplayAmount == 0) {
                //last page
                Cur -= DisplayAmount;
                DisplayIndex = Cur - DisplayAmount + 1;
                return;
            }

            // Otherwise it steps once and, if that crosses into another group counted from the
            // end, ends the window at Cur. With Amount 10 and DisplayAmount 3, Cur 7 moves to 6
            // and the window moves to 4.
            var tempLeftPages = (Amount - 1 - Cur)/DisplayAmount;
            Cur--;
            var leftPages = (Amount - 1 - Cur)/DisplayAmount;
            if (tempLeftPages != leftPages) {
                DisplayIndex = Cur - DisplayAmount + 1;
            }
        }

        /// <summary>
        /// Here groups count from the first page.
        /// </summary>
        public void ToNxtPage() {
            if (DisplayAmount == 0) {
                return;
            }
            
            // Within the last DisplayAmount pages it steps one at a time and leaves the window to
            // the Cur setter.
            if (Cur + DisplayAmount >= Amount) {
                Cur++;
            }
            else if (Cur%DisplayAmount == 0) {
                //下一页，不会超过最大长度
                Cur += DisplayAmount;
                // From a group start it jumps a whole group and the window starts at the new Cur:
                // with Amount 10 and DisplayAmount 3, Cur 0 goes to 3 with the window at 3.
                DisplayIndex = Cur;
            }
            else {
                // Mid-group it steps once and moves the window only when it lands on a group
                // start.
                Cur++;
                if (Cur%DisplayAmount == 0)
                    DisplayIndex = Cur;
            }
        }

        private void Update() {
            Create();
            // A Cur outside the pool leaves every dot as it was.
            if (Cur >= 0 && Cur < _toggles.Count) {
                // A hidden group turns no other dot off, so the others go off first.
                for (int i = 0; i < _toggles.Count; i++)
                    if (i != Cur)
                        _toggles[i].isOn = false;
                _toggles[Cur].isOn = true;
            }
        }

        /// <summary>
        /// Matches the pool to Amount by cloning and subscribing new dots or destroying extra ones
        /// from the end.
        /// </summary>
        private void Create() {
            for (int i = _toggles.Count; i < Amount; i++) {
                Toggle toggle = CreateElement();
                toggle.onValueChanged.AddListener(OnToggleChanged);

                _toggles.Add(toggle);
            }

            for (int i = _toggles.Count - 1; i >= Amount; i--) {
                DestroyElement(_toggles[i]);
                _toggles.RemoveAt(i);
            }
        }

        /// <summary>
        /// Returns the start of Cur's group, pulled back so the window ends on the last page. With
        /// Amount 10 and DisplayAmount 3, Cur 8 gives 6, and Cur 9 gives 9, which is then pulled
        /// back to 7.
        /// </summary>
        private int GetDisplayIndex() {
            if (DisplayAmount == 0)
                return 0;
            int index = Cur/DisplayAmount*DisplayAmount;
            if (index + DisplayAmount > Amount)
                index = Amount - DisplayAmount;
            return index;
        }

        private Toggle CreateElement() {
            GameObject go = Object.Instantiate(_togglePrefab);
            go.SetParentAndAlign(_toggleGroup.gameObject);

            go.SetActive(true);
            Toggle toggle = go.GetComponent<Toggle>();
            toggle.isOn = false;

            // Dots carry no text, so only the sprite is set.
            UpdateSprite(toggle);

            return toggle;
        }

        private void DestroyElement(Toggle toggle) {
            Object.DestroyImmediate(toggle.gameObject);
        }

        /// <summary>
        /// Pool position equals page index here, so the first dot found on becomes Cur; if none is
        /// on, Cur stays.
        /// </summary>
        private void OnToggleChanged(bool isOn) {
            UpdateSprite();

            for (int i = 0; i < _toggles.Count; i++) {
                Toggle toggle = _toggles[i];
                if (toggle.isOn) {
                    Cur = i;

                    return;
                }
            }
        }

        private void UpdateSprite() {
            for (int i = 0; i < _toggles.Count; i++) {
                Toggle toggle = _toggles[i];

                UpdateSprite(toggle);
            }
        }

        private void UpdateSprite(Toggle toggle) {
            ((Image)toggle.targetGraphic).sprite = toggle.isOn ? _onSprite : _offSprite;
        }

        /// <summary>
        /// The frame is exactly wide enough for DisplayAmount cells and the gaps between them: 3
        /// cells of 40 with spacing 10 give 140. The grid's vertical spacing and the content's
        /// width are kept.
        /// </summary>
        private void UpdateLayout() {
            _gridLayoutGroup.cellSize = _cellSize;
            _gridLayoutGroup.spacing = new Vector2(_spacing, _gridLayoutGroup.spacing.y);
            float width = 0;
            if (DisplayAmount > 0)
                width = DisplayAmount*CellSize.x + (DisplayAmount - 1)*Spacing;
            _transform.sizeDelta = new Vector2(width, _cellSize.y);
            _contentTransform.sizeDelta = new Vector2(_contentTransform.sizeDelta.x, _cellSize.y);
        }
    }
}
