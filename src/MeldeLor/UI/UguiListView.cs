/*
 * Builds a table out of UI objects. A ListView holds a header list and a row list, and each list
 * turns item data into GameObjects through a creator at the moment the data is added.
 * TableView.InitTableView assigns the transforms these objects are parented under; objects added
 * earlier go under whatever Parent held then. Each list keeps its data and its GameObjects in
 * index-aligned lists, so changes go through these classes rather than the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [RequireComponent(typeof(VerticalLayoutGroup))]
    public class ListView : UIBehaviour
    {
        [SerializeField] bool _isHeaderEnabled = true;
        [SerializeField] HeaderList _headersItemData = new HeaderList();
        [SerializeField] RowList _items = new RowList();

        public HeaderList Headers
        {
            get => _headersItemData;
            set => _headersItemData = value;
        }
        public RowList Items { get => _items; set => _items = value; }
        public bool IsHeaderEnabled
        {
            get => _isHeaderEnabled; set
            {
                _isHeaderEnabled = value;
                SetHeaderEnabled(value);
            }
        }
        /// <summary>
        /// This toggles the whole header row through its parent object, so Headers.Parent must
        /// already be assigned, as InitTableView does.
        /// </summary>
        void SetHeaderEnabled(bool isEnabled)
        {
            Headers.Parent.gameObject.SetActive(isEnabled);
        }

    }
    /// <summary>
    /// The list view as TableViewCreator builds it: the rows go under the "Root" child, below a
    /// "Header" row that holds the headers.
    /// </summary>
    public class TableView : ListView
    {
        /// <summary>
        /// The header row is added as a child of Root before any rows, so a layout orders it first.
        /// If there is no child named Root, Find returns null and the header becomes a scene root
        /// object.
        /// </summary>
        public void InitTableView()
        {
            var root = transform.Find("Root");
            var header = new GameObject("Header");
            header.AddComponent<LayoutElement>().preferredHeight = Headers.Height;
            header.AddComponent<HorizontalLayoutGroup>().spacing = 1;
            header.transform.SetParent(root, false);
            Headers.Parent = header.transform;
            Items.Parent = root;
        }
    }
    [Serializable]
    public class RowList
    {
        readonly IListViewCreator _creator;
        /// <summary>
        /// _rows and _rowObjects stay index-aligned: entry i in each belongs to the same row.
        /// </summary>
        readonly List<Row> _rows = new List<Row>();
        readonly List<Transform> _rowObjects = new List<Transform>();
        [SerializeField] Transform _parent;

        public Transform Parent { get => _parent; set => _parent = value; }

        /// <summary>
        /// Without a creator argument, rows are filled with image-and-text cells.
        /// </summary>
        public RowList() : this(new ContextItemCreator())
        {
        }
        public RowList(IListViewCreator creator)
        {
            if(creator == null)
            {
                throw new ArgumentNullException("creator");
            }
            this._creator = creator;
        }
        /// <summary>
        /// A row's objects are built once, when the row is added. A row already present is ignored,
        /// and items added to a Row afterwards get no objects.
        /// </summary>
        public void Add(Row row)
        {
            if(row == null)
            {
                throw new ArgumentNullException("row");
            }
            if (!_rows.Contains(row))
            {
                CreateRoot(row);
                _rows.Add(row);
            }
        }

        private void CreateRoot(Row row)
        {
            var rowTrans = CreateRowParent(Parent, row.Height);
            for (int i = 0; i < row.Count; i++)
            {
                // Row.Get reads the position from y, which is why the index is (0, i).
                var data = row.Get(new Vector2(0, i));
                var item = _creator.Create(data);
                item.transform.SetParent(rowTrans);
            }
            _rowObjects.Add(rowTrans);
        }

        /// <summary>
        /// Each row is a horizontal layout, with one unit of spacing between cells, whose
        /// LayoutElement asks for the row's Height.
        /// </summary>
        private Transform CreateRowParent(Transform subItemParent, float height)
        {
            var rowRoot = new GameObject("row");
            var layoutElement = rowRoot.AddComponent<LayoutElement>();
            layoutElement.preferredHeight = height;
            var layoutGropu = rowRoot.AddComponent<HorizontalLayoutGroup>();
            layoutGropu.spacing = 1;
            rowRoot.transform.SetParent(subItemParent);
            return rowRoot.transform;
        }

        /// <summary>
        /// Removes the data and the row object at the same index. Destroy takes effect at the end
        /// of the frame, so the object stays in the hierarchy until then.
        /// </summary>
        public void Remove(int rowIndex)
        {
            if (rowIndex > _rows.Count)
            {
                throw new ArgumentOutOfRangeException("rowIndex");
            }
            _rows.RemoveAt(rowIndex);
            UnityEngine.Object.Destroy(_rowObjects[rowIndex].gameObject);
            _rowObjects.RemoveAt(rowIndex);
        }

        public Row Get(int rowIndex)
        {
            if (rowIndex > _rows.Count)
            {
                throw new ArgumentOutOfRangeException("rowIndex");
            }
            return _rows[rowIndex];
        }
    }
    public class HeaderItemCreator : IListViewCreator
    {
        /// <summary>
        /// Builds a default uGUI button and styles its Image and its child Text from the data.
        /// </summary>
        public GameObject Create(IItemData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            GameObject item = DefaultControls.CreateButton(new DefaultControls.Resources());
            item.name = data.Name;
            var itemImage = item.GetComponent<Image>();
            itemImage.color = data.BackgroundColor;
            itemImage.sprite = data.Icon;
            var itemText = item.GetComponentInChildren<Text>();
            itemText.text = data.Text;
            itemText.alignment = data.Align;
            itemText.color = data.TextColor;
            return item;
        }
    }
    public class ContextItemCreator : IListViewCreator
    {
        public GameObject Create(IItemData data)
        {
            if(data == null)
            {
                throw new ArgumentNullException("data");
            }
            // Builds a plain image cell and adds a text child. Anchors from 0 to 1 with zero
            // offsets stretch the text over the whole cell.
            GameObject item = DefaultControls.CreateImage(new DefaultControls.Resources());
            item.name = data.Name;
            var itemImage = item.GetComponent<Image>();
            itemImage.color = data.BackgroundColor;
            itemImage.sprite = data.Icon;
            GameObject itemText = DefaultControls.CreateText(new DefaultControls.Resources());
            itemText.transform.SetParent(item.transform);
            var itemTextRect = itemText.GetComponent<RectTransform>();
            itemTextRect.anchorMax = Vector2.one;
            itemTextRect.anchorMin = Vector2.zero;
            itemTextRect.offsetMax = Vector2.zero;
            itemTextRect.offsetMin = Vector2.zero;
            itemTextRect.anchoredPosition3D = Vector3.zero;
            var itemTextCompment = itemText.GetComponent<Text>();
            itemTextCompment.text = data.Text;
            itemTextCompment.alignment = data.Align;
            itemTextCompment.color = data.TextColor;
            return item;
        }
    }
    [Serializable]
    public class HeaderList : ItemDataList
    {
        /// <summary>
        /// _headerObjects mirrors the base data list, index for index.
        /// </summary>
        readonly IListViewCreator _creator;
        readonly List<GameObject> _headerObjects = new List<GameObject>();
        public HeaderList() : this(new HeaderItemCreator())
        {

        }
        /// <summary>
        /// This auto-property replaces the base _height field, so headers default to 30 whatever
        /// was serialized there.
        /// </summary>
        public override float Height { get; set; } = 30;

        public HeaderList(IListViewCreator creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }
            _creator = creator;
        }

        /// <summary>
        /// A header object is created only when the base list accepts the data, so a duplicate adds
        /// neither data nor object.
        /// </summary>
        public override bool Add(IItemData data)
        {
            if (base.Add(data))
            {
                var header = _creator.Create(data);
                header.transform.SetParent(Parent);
                _headerObjects.Add(header);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses index.x, as the base Remove does, so the object removed sits at the same position
        /// as the data.
        /// </summary>
        public override bool Remove(Vector2 index)
        {
            if (!base.Remove(index))
            {
                return false;
            }
            UnityEngine.Object.Destroy(_headerObjects[(int)index.x]);
            _headerObjects.RemoveAt((int)index.x);
            return true;
        }

        public override bool Clear()
        {
            // Destroys every header object before emptying both lists.
            _headerObjects.ForEach(UnityEngine.Object.Destroy);
            _headerObjects.Clear();
            return base.Clear();
        }
    }
    [Serializable]
    public class HeaderItem : IItemData, ICloneable
    {
        public string Name { get; set; }
        public string Text { get; set; } = "选项";

        public TextAnchor Align { get; set; } = TextAnchor.MiddleCenter;
        public Color BackgroundColor { get; set; } = Color.white;
        public Color TextColor { get; set; } = Color.black;
        public Vector2 Index { get; set; }
        public Sprite Icon { get; set; } = null;

        public void OnHeaderClick()
        {

        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the Icon sprite reference.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
    [Serializable]
    public class Row : ItemDataList
    {
        /// <summary>
        /// RowList uses this height, 30 by default, for the row's LayoutElement.
        /// </summary>
        public override float Height { get; set; } = 30;
    }
    [Serializable]
    public class RowItem : IItemData, ICloneable
    {
        public string Name { get; set; }
        public string Text { get; set; } = string.Empty;
        public Sprite Icon { get; set; } = null;
        public TextAnchor Align { get; set; } = TextAnchor.MiddleCenter;
        public Color BackgroundColor { get; set; } = Color.white;
        public Color TextColor { get; set; } = Color.black;
        public Vector2 Index { get; set; }
        /// <summary>
        /// A shallow copy, as with HeaderItem: the sprite reference is shared.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
