/*
 * Horizontal thumbnail strip that AddItems fills with one Image-and-Button child per sprite under
 * a content object. The left and right buttons page by shifting the content's anchored x by Step
 * pixels. The position is kept between 0 and the viewport width minus the content width, where the
 * content's parent serves as the viewport. Awake must run before AddItems, ItemSize or paging,
 * since they all use the references it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class ThumbScrollview : MonoBehaviour
    {
        /// <summary>
        /// Pixels moved per arrow click, used by both paging handlers.
        /// </summary>
        public Int32 Step
        {
            get;
            set;
        } = 40;

        /// <summary>
        /// Size given to each new item in AddItems. Setting ItemSize also resizes every existing
        /// content child.
        /// </summary>
        private Vector2 _itemSize = new Vector2(40,30);

        public Vector2 ItemSize
        {
            get { return _itemSize; }
            set
            {
                _itemSize = value;
                ResizeChildItems();
            }
        }

        private void ResizeChildItems()
        {
            //每一个子项的尺寸更新
            for (int index = 0; index < _content.childCount; index++)
            {
                // Every child of the content is resized, not just the entries in Items.
                _content.GetChild(index).GetComponent<RectTransform>().sizeDelta = ItemSize; //子项大小同步
            }

        }

        private Transform _content;

        private RectTransform _contentRect;

        private Button _lbtn;
        private Button _rbtn;
        public List<Button> Items
        {
            get;
            set;
        } = new List<Button>();

        public Action OnLeftButtonClick;
        public Action OnRightButtonClick;

        /// <summary>
        /// Expects children named "Lbtn" and "Rbtn" and a ContentSizeFitter below this object. That
        /// fitter's object becomes the content, and its parent becomes the viewport.
        /// </summary>
        private void Awake()
        {
            _lbtn = this.transform.Find("Lbtn").GetComponent<Button>();
            _rbtn = this.transform.Find("Rbtn").GetComponent<Button>();
            _content = GetComponentInChildren<ContentSizeFitter>().transform;
            _contentRect = _content.GetComponent<RectTransform>();

            _lbtn.onClick.AddListener(OnPrePage);
            _rbtn.onClick.AddListener(OnNextPage);
        }

        /// <summary>
        /// Moves right by Step while x is negative, then clamps any overshoot to 0. With Step 40
        /// and a start of -100, x goes -60, -20, 0. OnLeftButtonClick fires on each moving click,
        /// including the one that gets clamped.
        /// </summary>
        private void OnPrePage()
        {
            if (_contentRect.anchoredPosition.x < 0)
            {
                // Moving sets y to 0, whatever it was before.
                _contentRect.anchoredPosition = new Vector2(_contentRect.anchoredPosition.x + Step, 0);
                OnLeftButtonClick?.Invoke();
            }

            if (_contentRect.anchoredPosition.x > 0)
            {
                _contentRect.anchoredPosition = Vector2.zero;
            }
        }


        /// <summary>
        /// First clamps x to no less than the viewport width less the content width (0 when all
        /// items fit), then steps left while x is still above it, stopping there. With a content
        /// 100 wider than the viewport and Step 40, x goes 0, -40, -80, -100; the next click moves
        /// nothing and raises no event.
        /// </summary>
        private void OnNextPage()
        {
            var end = Mathf.Min(0f, _content.parent.GetComponent<RectTransform>().rect.width - _contentRect.rect.width);
            if (_contentRect.anchoredPosition.x < end)
            {
                _contentRect.anchoredPosition = new Vector2(end, 0);
            }

            if (_contentRect.anchoredPosition.x > end)
            {
                _contentRect.anchoredPosition = new Vector2(Mathf.Max(_contentRect.anchoredPosition.x - Step, end), 0);
                OnRightButtonClick?.Invoke();
            }

        }

        /// <summary>
        /// Replaces the strip's contents. Each sprite becomes an item whose Index is its position
        /// in data. The buttons get no click listeners here, so callers attach them through Items.
        /// </summary>
        public void AddItems(List<Sprite> data)
        {
            ClearItems();

            for (int i = 0; i < data.Count; i++)
            {
                GameObject item = new GameObject("Item");
                item.AddComponent<Image>();

                var button = item.AddComponent<Button>();
                var thumbItem = item.AddComponent<ThumbItem>();
                thumbItem.Index = i;
                thumbItem.Sprite = data[i];

                // SetParent keeps world position, so scale and z are reset afterwards to stop the
                // parent's transform from distorting the new item.
                item.transform.SetParent(_content);

                var rectTransform = item.GetComponent<RectTransform>();
                rectTransform.sizeDelta = ItemSize;
                item.transform.localScale = Vector3.one;
                rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y, 0);

                Items.Add(button);
            }

        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public int CurrentClickIndex(int index)
        {
            return index;
        }

        private void ClearItems()
        {
            if (_content.childCount == 0) return;

            // Children are destroyed from last to first so that the remaining indices stay valid
            // while the loop runs.
            for (int i = _content.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(_content.GetChild(i).gameObject);
            }

            Items.Clear();
        }
    }
}
