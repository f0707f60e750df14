/*
 * Draws a strip of numbered page toggles with left and right tip objects. MorePagingRule turns the
 * page count, the window size and the current page into a list of page indexes, where -1 and -2
 * stand for the left and right tips. Update sizes the toggle pool to the real pages, labels and
 * orders toggles and tips to follow that list, and switches on the toggle for Cur. Setting Cur
 * forwards it to the proxy and rebuilds the strip, and a clicked toggle maps back through the list
 * to set Cur. Enter must run before any setter that reaches the grid, the tips or the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI {
    internal class ImageAndTextPagination : IPagination {
        private ToggleGroup _toggleGroup;
        private GameObject _togglePrefab;
        private GameObject _leftTip;
        private GameObject _rightTip;
        private int _amount;
        private int _cur;
        private int _displayAmount;
        private Vector2 _cellSize;
        private float _spacing;
        private Sprite _onSprite;
        private Sprite _offSprite;
        private GridLayoutGroup _gridLayoutGroup;
        private Font _font;
        private FontStyle _fontStyle;
        private int _fontSize;
        private Color _fontColor;
        /// <summary>
        /// Receives each changed Cur, so the owner stays in step.
        /// </summary>
        private readonly IPagination _proxy;
        private Pagination.LayoutMode _layoutMode;

        /// <summary>
        /// Holds the paging rule's latest output. Pooled toggles match, in order, its non-negative
        /// entries, and GetToggleIndex and GetToggle both walk that mapping.
        /// </summary>
        private readonly List<int> _indexes = new List<int>();
        private readonly MorePagingRule _pagingRule = new MorePagingRule();
        private List<Toggle> _toggles = new List<Toggle>();

        public ImageAndTextPagination([NotNull] IPagination proxy) {
            _proxy = proxy;
        }

        private void Init(GameObject owner) {
            var go = PaginationUtils.GetStyleGameObject(owner, Pagination.Style.ImageAndText);
            _leftTip = go.transform.Find("Left").gameObject;
            _rightTip = go.transform.Find("Right").gameObject;
            
            _toggleGroup = go.GetComponent<ToggleGroup>();
            if (_toggleGroup == null)
                throw new NullReferenceException("_toggleGroup");
            _togglePrefab = _toggleGroup.transform.Find("Toggle").gameObject;
            if (_togglePrefab == null)
                throw new NullReferenceException("_togglePrefab");
            
            _gridLayoutGroup = go.GetComponentInChildren<GridLayoutGroup>();
            if (_gridLayoutGroup == null)
                throw new NullReferenceException("_gridLayoutGroup");

            // The prefab is inactive, so it is not picked up here; only the clones Create made,
            // each wired to OnToggleChanged, are pooled.
            _toggles = go.GetComponentsInChildren<Toggle>().ToList();
        }

        public int Cur {
            get { return _cur; }
            set {
                // Only a value that SetStruct reports as changed goes on to the proxy and the
                // rebuild.
                if (!SetPropertyUtility.SetStruct(ref _cur, value))
                    return;

                _proxy.Cur = Cur;

                Update();
            }
        }

        public int DisplayAmount {
            get { return _displayAmount; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _displayAmount, value))
                    return;

                Update();
            }
        }

        public Pagination.LayoutMode Layout {
            get { return _layoutMode; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _layoutMode, value))
                    return;

                // Horizontal fixes the row count and every other mode fixes the column count;
                // constraintCount itself is not set here.
                if (Layout == Pagination.LayoutMode.Horizontal)
                    _gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                else _gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            }
        }

        public int Amount {
            get { return _amount; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _amount, value))
                    return;

                Update();
            }
        }

        public Vector2 CellSize {
            get { return _cellSize; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _cellSize, value))
                    return;

                _gridLayoutGroup.cellSize = _cellSize;
            }
        }

        public float Spacing {
            get { return _spacing; }
            set {
                if (!SetPropertyUtility.SetStruct(ref _spacing, value))
                    return;
                // The one value is used for both axes.
                _gridLayoutGroup.spacing = new Vector2(_spacing, _spacing);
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
        /// There is no change check, so every assignment restyles each pooled toggle, sprite
        /// included.
        /// </summary>
        public Font Font {
            get { return _font; }
            set {
                _font = value;
                UpdateToggle();
            }
        }

        public FontStyle FontStyle {
            get { return _fontStyle; }
            set {
                _fontStyle = value;
                UpdateToggle();
            }
        }

        public int FontSize {
            get { return _fontSize; }
            set {
                _fontSize = value;
                UpdateToggle();
            }
        }

        public Color FontColor {
            get { return _fontColor; }
            set {
                _fontColor = value;
                UpdateToggle();
            }
        }

        /// <summary>
        /// Init must come first, because Update uses the tips and the pool that Init finds.
        /// </summary>
        public void Enter(GameObject owner) {
            Init(owner);
            Update();
        }

        public void Exit() { }

        public void ToPrePage() {
            Cur--;
        }

        public void ToNxtPage() {
            Cur++;
        }

        /// <summary>
        /// Rebuilds the whole strip on each call: hide both tips, ask the rule for the index list,
        /// resize the pool, then reorder and relabel.
        /// </summary>
        private void Update() {
            _leftTip.gameObject.SetActive(false);
            _rightTip.gameObject.SetActive(false);

            _pagingRule.GetDisplayIndexs(Amount, DisplayAmount, Cur, _indexes);

            // The tips are two fixed objects, so only non-negative entries need a toggle.
            int toggleAmount = _indexes.Count(index => index >= 0);

            Create(toggleAmount);

            // A tip is shown only if its marker appears in the list.
            foreach (int i in _indexes) {
                if (i == -1) _leftTip.gameObject.SetActive(true);
                else if (i == -2)
                    _rightTip.gameObject.SetActive(true);
            }

            // i is the position in the strip and toggleIndex is the next unused pooled toggle. For
            // 10 pages, window 3 and Cur 5 the list is [0,-1,4,5,6,-2,9]: toggles 0 to 4 read 1,
            // 5, 6, 7 and 10, and the tips sit at positions 1 and 5.
            for (int i = 0, toggleIndex = 0; i < _indexes.Count; i++) {
                int index = _indexes[i];

                Transform element;
                if (index == -1) element = _leftTip.transform;
                else if (index == -2) element = _rightTip.transform;
                else {
                    Toggle toggle = _toggles[toggleIndex];
                    UpdateToggleIndex(toggle, index);
                    element = toggle.transform;

                    toggleIndex++;
                }

                // Sets the element's place among its siblings to its place in the list.
                element.SetSiblingIndex(i);
            }

            // If Cur is not in the list, GetToggle returns null and no toggle is switched on.
            Toggle realToggle = GetToggle(Cur);
            if (realToggle != null)
                realToggle.isOn = true;
        }

        /// <summary>
        /// Labels are one-based; a subclass can override this to show something else.
        /// </summary>
        protected virtual void UpdateToggleIndex(Toggle toggle, int index) {
            toggle.GetComponentInChildren<Text>().text = (index + 1).ToString();
        }

        /// <summary>
        /// Grows the pool by cloning and subscribing, or shrinks it by destroying from the end, so
        /// surviving toggles keep their listeners and order. DestroyImmediate keeps the hierarchy
        /// in step with the list within the same Update.
        /// </summary>
        private void Create(int amount) {
            for (int i = _toggles.Count; i < amount; i++) {
                Toggle toggle = CreateElement();

                toggle.onValueChanged.AddListener(OnToggleChanged);

                _toggles.Add(toggle);
            }

            for (int i = _toggles.Count - 1; i >= amount; i--) {
                DestroyElement(_toggles[i]);
                _toggles.RemoveAt(i);
            }
        }

        /// <summary>
        /// A clone sits under the toggle group, starts off and takes the current font and sprite.
        /// </summary>
        private Toggle CreateElement() {
            GameObject go = UnityEngine.Object.Instantiate(_togglePrefab);
            go.SetParentAndAlign(_toggleGroup.gameObject);

            go.SetActive(true);
            Toggle toggle = go.GetComponent<Toggle>();
            toggle.isOn = false;

            UpdateToggle(toggle);

            return go.GetComponent<Toggle>();
        }

        private void UpdateToggle() {
            foreach (Toggle toggle in _toggles) {
                UpdateToggle(toggle);
            }
        }

        /// <summary>
        /// Overridable styling hook, which every font setter also reaches through UpdateToggle().
        /// </summary>
        protected virtual void UpdateToggle(Toggle toggle) {
            Text text = toggle.GetComponentInChildren<Text>();
            text.font = Font;
            text.fontSize = FontSize;
            text.color = FontColor;
            text.fontStyle = FontStyle;

            UpdateSprite(toggle);
        }

        private void DestroyElement(Toggle toggle) {
            UnityEngine.Object.DestroyImmediate(toggle.gameObject);
        }

        private void UpdateSprite() {
            for (int i = 0; i < _toggles.Count; i++) {
                Toggle toggle = _toggles[i];

                UpdateSprite(toggle);
            }
        }

        /// <summary>
        /// The toggle's target graphic must be an Image.
        /// </summary>
        protected void UpdateSprite(Toggle toggle) {
            ((Image)toggle.targetGraphic).sprite = toggle.isOn ? _onSprite : _offSprite;
        }

        /// <summary>
        /// Runs on every change of any toggle, off as well as on. It refreshes all sprites, then
        /// sets Cur to the page index of the first toggle that is on; if none is on, Cur stays as
        /// it is.
        /// </summary>
        private void OnToggleChanged(bool isOn) {
            UpdateSprite();

            for (int i = 0; i < _toggles.Count; i++) {
                Toggle toggle = _toggles[i];
                if (toggle.isOn) {
                    Cur = GetToggleIndex(toggle);
                    return;
                }
            }
        }

        /// <summary>
        /// Turns a pool position into a page index: position n is the n-th non-negative entry of
        /// _indexes. With [0,-1,4,5,6,-2,9], position 2 skips 0 and 4 and returns 5. A toggle
        /// outside the pool, or a position past the real entries, gives -1.
        /// </summary>
        private int GetToggleIndex(Toggle toggle) {
            int totalIndex = _toggles.FindIndex(t => t == toggle);
            if (totalIndex == -1)
                return -1;

            int toggleIndex = 0;
            for (int i = 0; i < _indexes.Count; i++) {
                int index = _indexes[i];
                if (index < 0) continue;

                if (totalIndex == toggleIndex)
                    return index;

                toggleIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Works the other way from GetToggleIndex. When realIndex is absent, the count runs
        /// through every real entry, which equals the pool size after Create, so null is returned.
        /// </summary>
        private Toggle GetToggle(int realIndex) {
            int index = 0;
            for (int i = 0; i < _indexes.Count; i++) {
                int realI = _indexes[i];
                if (realI < 0) continue;

                if (realIndex == realI) {
                    break;
                }

                index++;
            }

            return index >= 0 && index < _toggles.Count ? _toggles[index] : null;
        }
    }

    /// <summary>
    /// Pure index arithmetic for the strip, with no Unity state.
    /// </summary>
    public class MorePagingRule {
        /// <summary>
        /// Gives an inclusive window of display pages around cur; an even display puts the extra
        /// page on the right. With cur 5, display 4 gives 4..7, display 3 gives 4..6, and display 0
        /// gives the empty window 6..5.
        /// </summary>
        public void GetDisplayStartEnd(int display, int cur, out int startIndex, out int endIndex) {
            var halfLeftDisplay = display / 2;
            var halfRightDisplay = display - halfLeftDisplay;

            var rightDisplay = halfRightDisplay;
            var leftDisplay = halfLeftDisplay;
            if (halfLeftDisplay == halfRightDisplay) {
                //[ center , center + 1 ]
                leftDisplay--;
            } else {
                //[ center - 1 , center , center + 1 ]
                rightDisplay--;
            }

            startIndex = cur - leftDisplay;
            endIndex = cur + rightDisplay;
        }

        /// <param name="amount">总数量</param>
        /// <param name="display">显示数量</param>
        /// <param name="cur">当前值</param>
        /// <param name="indexs">
        /// 返回的结果：
        ///  -1 左tip，-2右tip
        /// </param>
        public void GetDisplayIndexs(int amount, int display, int cur, List<int> indexs) {
            // * > * > * > *  49 50 51 52
            indexs.Clear();

            // Two-sided mode starts at display + 5 pages. With display 3, 8 or more pages use
            // TwoSides, 5 or fewer use NoSide, and 6 or 7 use OneSide.
            int limit = 2 + display + 2 + 1;
            if (amount >= limit)
                TwoSides(amount, display, cur, indexs);
            else if (display + 2 >= amount)
                NoSide(amount, display, cur, indexs);
            else
                OneSide(amount, display, cur, indexs);
        }

        /// <summary>
        /// Shows every page, with no marker: there are at most two more pages than display, too
        /// few to leave a gap for a marker.
        /// </summary>
        private void NoSide(int amount, int display, int cur, List<int> indexs) {
            for (int i = 0; i < amount; i++) indexs.Add(i);
        }

        /// <summary>
        /// Picks the single tip by whether cur falls in the first display pages. For 6 pages and
        /// display 3, cur 1 gives [0,1,2,-2,5] and cur 4 gives [0,-1,3,4,5].
        /// </summary>
        private void OneSide(int amount, int display, int cur, List<int> indexs) {
            if (cur < display) {
                for (int i = 0; i < display; i++) indexs.Add(i);
                
                indexs.Add(-2);
                indexs.Add(amount - 1);
            }
            else {
                indexs.Add(0);
                
                indexs.Add(-1);
                for (int i = amount - display; i < amount; i++) indexs.Add(i);
            }
        }

        /// <summary>
        /// Clamps the window so it never starts past amount - display - 2 or ends before display +
        /// 1. Each clamp moves only one end, so near an edge more than display pages appear. For 10
        /// pages and display 3, cur 0 gives [0,1,2,3,4,-2,9] and cur 9 gives [0,-1,5,6,7,8,9].
        /// </summary>
        private void TwoSides(int amount, int display, int cur, List<int> indexs) {
            int startIndex, endIndex;
            GetDisplayStartEnd(display, cur, out startIndex, out endIndex);

            if (startIndex > amount - 1 - display - 1)
                startIndex = amount - 1 - display - 1;

            if (endIndex < display + 1)
                endIndex = display + 1;

            indexs.Add(0);

            //start 可能有以下三个值
            //>2 : 超出左边范围
            //2 : 左边范围正好相连
            //1 : 左边范围正好相连
            if (startIndex > 2)
                indexs.Add(-1);
            else if (startIndex == 2)
                indexs.Add(1);

            for (int i = startIndex; i <= endIndex; i++) {
                // Drops the first and last pages, which are added separately, and any index the
                // window ran past.
                if (i > 0 && i < amount - 1)
                    indexs.Add(i);
            }

            //end 可能有以下三个值
            //<amount-3 : 超出右边范围
            //amount-3 : 右边范围正好相连
            //amount-2 : 右边范围正好相连
            if (endIndex < amount - 3)
                indexs.Add(-2);
            else if (endIndex == amount - 3)
                indexs.Add(amount - 2);

            // The last page is always shown.
            indexs.Add(amount - 1);
        }
    }
}
