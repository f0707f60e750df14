/*
 * Runs a vertically scrolling list whose rows are clones of a hidden "Item" child, placed under
 * "Viewport/Content". Awake must run before Spacing or any add or remove call, because those use
 * the content transform, layout group and template that Awake looks up. ItemList holds the spawned
 * rows in the order they were added. Adding, removing and clearing update both the hierarchy and
 * that list, and the current style is pushed to every row whenever one is added or CurrentStyle
 * changes.
 */
using System.Collections.Generic;

namespace MeldeLor.UI.List
{
    public class List : UnityEngine.MonoBehaviour
    {
        public enum Style
        {
            Default,
            OnlyText,
            HeadText,
            TitleText
        }
        public float Spacing
        {
            get { return _contentVlg.spacing; }
            set { _contentVlg.spacing = value; }
        }
        /// <summary>
        /// The value is saved with the object but hidden in the Inspector. Set it through
        /// CurrentStyle so the existing rows are restyled.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        private Style _currentStyle = Style.Default;
        /// <summary>
        /// 当前样式
        /// </summary>
        public Style CurrentStyle
        {
            get { return _currentStyle; }
            set
            {
                _currentStyle = value;
                RefreshStyle();
            }
        }

        private UnityEngine.Transform _contentTr;
        private UnityEngine.GameObject _itemTemplate;
        private UnityEngine.UI.VerticalLayoutGroup _contentVlg;
        private UnityEngine.UI.ScrollRect _scrollRect;

        public List<ListItem> ItemList = new List<ListItem>();

        private void Awake()
        {
            _contentTr = transform.Find("Viewport/Content");
            _itemTemplate = transform.Find("Item").gameObject;
            _contentVlg = _contentTr.GetComponent<UnityEngine.UI.VerticalLayoutGroup>();
            _scrollRect = GetComponent<UnityEngine.UI.ScrollRect>();
        }

        private void Start()
        {
            // Vertical-only scrolling is forced here, whatever the ScrollRect was set to.
            _scrollRect.horizontal = false;
            _scrollRect.vertical = true;
        }

        /// <summary>
        /// 清空List列表
        /// </summary>
        public void ClearChildItemes()
        {
            // DestroyImmediate removes each row at once, so the hierarchy and ItemList agree when
            // the list is cleared right after.
            for (int i = 0; i < ItemList.Count; i++)
            {
                UnityEngine.Object.DestroyImmediate(ItemList[i].gameObject);
            }
            ItemList.Clear();
        }

        private void RefreshStyle()
        {
            foreach (ListItem listItem in ItemList)
            {
                if (listItem != null)
                {
                    listItem.CurrentStyle = CurrentStyle;
                }
            }
        }

        public void RemoveChildItemList(int index)
        {
            // The index must be in 0..Count-1. An out-of-range index throws before anything is
            // destroyed.
            UnityEngine.Object.DestroyImmediate(ItemList[index].gameObject);
            ItemList.RemoveAt(index);
        }

        public UnityEngine.GameObject AddOneListItem()
        {
            var itemGo = AddOneChildItem();
            new ListItemLocalSkinSuite().Apply(itemGo);
            // Every row is restyled, not only the new one, so the clone picks up CurrentStyle.
            RefreshStyle();
            return itemGo;
        }

        private UnityEngine.GameObject AddOneChildItem()
        {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(_itemTemplate);
            go.SetActive(true);
            go.transform.SetParent(_contentTr);
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localRotation = UnityEngine.Quaternion.identity;

            // If the template has no ListItem, null is stored here. RefreshStyle skips null
            // entries.
            ItemList.Add(go.GetComponent<ListItem>());
            return go;
        }

        public void RemoveOneListItem()
        {
            // Removes the most recently added row. On an empty list the index is -1 and the call
            // throws.
            UnityEngine.Object.DestroyImmediate(ItemList[ItemList.Count - 1].gameObject);
            ItemList.RemoveAt(ItemList.Count - 1);
        }
    }
}
