/*
 * Wraps one row of a tree view: the constructor finds the row's Expander/Expanded and
 * Expander/Collapsed buttons and its Text child, styles the row's own Button, and routes the three
 * clicks to ExpandedEvent, CollapsedEvent and SelectedEvent, each passing this item. SetExpand
 * shows at most one of the two expander buttons, and the sprite and Name properties read and write
 * the matching Image and Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class TreeItem
    {
        public RectTransform RectTransform { get; private set; }

        private readonly Text _text;

        public Sprite ExpandedSprite
        {
            get { return _expandedImg.sprite; }
            set { _expandedImg.sprite = value; }
        }

        public Sprite CollapsedSprite
        {
            get { return _collapsedImg.sprite; }
            set { _collapsedImg.sprite = value; }
        }

        private readonly Button _expanded;
        private readonly Image _expandedImg;
        private readonly Button _collapsed;
        private readonly Image _collapsedImg;

        public string Name
        {
            get { return _text.text; }
            set { _text.text = value; }
        }

        /// <summary>
        /// The row's earlier listeners, those of an earlier TreeItem too, are removed before these
        /// are added, so building a TreeItem twice on the same row does not double-fire the
        /// expander or the select handlers.
        /// </summary>
        public TreeItem(RectTransform transform)
        {
            RectTransform = transform;
            _expanded = RectTransform.Find("Expander/Expanded").GetComponent<Button>();
            _expanded.onClick.RemoveAllListeners();
            _expanded.onClick.AddListener(OnExpanded);
            _expandedImg = _expanded.targetGraphic as Image;
            _collapsed = RectTransform.Find("Expander/Collapsed").GetComponent<Button>();
            _collapsed.onClick.RemoveAllListeners();
            _collapsed.onClick.AddListener(OnCollapsed);
            _collapsedImg = _collapsed.targetGraphic as Image;
            var button = RectTransform.GetComponent<Button>();
            // The row is see-through when normal or disabled and turns light blue (227, 241, 255)
            // when highlighted or pressed; the block is copied, edited and assigned back, because
            // colors returns a copy of the struct.
            var color32 = new Color32(227, 241, 255, 255);
            var colorBlock = button.colors;
            colorBlock.normalColor = new Color(1, 1, 1, 0);
            colorBlock.highlightedColor = color32;
            colorBlock.pressedColor = color32;
            colorBlock.disabledColor = new Color(1, 1, 1, 0);
            button.colors = colorBlock;
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnSelected);
            _text = RectTransform.Find("Text").GetComponent<Text>();
        }

        public void SetExpand(bool expand,bool canExpand)
        {
            // A row that cannot expand hides both buttons; otherwise expand true shows only the
            // Expanded button and false shows only the Collapsed one.
            if (canExpand)
            {
                _expanded.gameObject.SetActive(expand);
                _collapsed.gameObject.SetActive(!expand);
            }
            else
            {
                _expanded.gameObject.SetActive(false);
                _collapsed.gameObject.SetActive(false);
            }
            
        }

        /// <summary>
        /// Clicking the shown Expanded button raises CollapsedEvent, and clicking the Collapsed one
        /// raises ExpandedEvent, so each click asks for the opposite state.
        /// </summary>
        public void OnExpanded()
        {
            if (CollapsedEvent != null)
                CollapsedEvent.Invoke(this);
        }

        public void OnCollapsed()
        {
            if (ExpandedEvent != null)
                ExpandedEvent.Invoke(this);
        }

        public void OnSelected()
        {
            if (SelectedEvent != null)
                SelectedEvent.Invoke(this);
        }

        /// <summary>
        /// Removes the three handlers but keeps the button listeners, so clicks do nothing until
        /// new handlers are assigned.
        /// </summary>
        public void ClearAction()
        {
            ExpandedEvent = null;
            CollapsedEvent = null;
            SelectedEvent = null;
        }

        public System.Action<TreeItem> ExpandedEvent;
        public System.Action<TreeItem> CollapsedEvent;
        public System.Action<TreeItem> SelectedEvent;
    }
}
