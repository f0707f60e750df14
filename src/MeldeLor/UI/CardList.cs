/*
 * Keeps a grid of Card children in step with a Row by Col size. It creates or destroys cards at
 * the end of the list until Cards.Count equals Row*Col. It also sets the GridLayoutGroup's cell
 * size and every card's style from CardStyle. OnEnable rebuilds the list from the existing
 * children and calls Refresh, which applies the column count, cell size, card count and style in
 * that order. The scroll-view properties at the bottom only forward to a MultiLineColumnScrollView
 * found among the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// Because OnEnable and the setters also run in the editor, changing Row, Col or CardStyle adds
    /// or destroys real child objects in the scene. That is why DestroyImmediate is used rather
    /// than Destroy.
    /// </summary>
    [ExecuteInEditMode]
    public class CardList : MonoBehaviour
    {
        //static CardCreator CardCreator 不受Card类型的影响 唯一
        private static readonly CardCreator CardCreator = new CardCreator();

        [HideInInspector]
        public List<Card> Cards = new List<Card>();

        private GridLayoutGroup _gridLayoutGroup;

        [SerializeField]
        private Card.Style _cardStyle = Card.Style.Resources;
        public Card.Style CardStyle
        {
            get { return _cardStyle; }
            set
            {
                // When SetStruct reports the value is unchanged, the setter returns early, so
                // reassigning the same style neither resizes cells nor restyles cards.
                if (!SetPropertyUtility.SetStruct(ref _cardStyle, value))
                    return;
                UpdateCellSize();
                UpdateStyle();
            }
        }

        public RectOffset Padding
        {
            get { return GridLayoutGroup.padding; }
            set { GridLayoutGroup.padding = value; }
        }

        public Vector2 Spacing
        {
            get { return GridLayoutGroup.spacing; }
            set { GridLayoutGroup.spacing = value; }
        }

        /// <summary>
        /// The inspector range allows 0 and writes the field directly, skipping the setter's clamp.
        /// With Row or Col at 0, Refresh computes a total of 0 and destroys every card.
        /// </summary>
        [Range(0, 50)]
        [SerializeField]
        private int _row;
        public int Row
        {
            get { return _row; }
            set
            {
                // Values are clamped before comparison, for example 0 becomes 1 and 80 becomes 50,
                // so a clamped value equal to the current one changes nothing.
                value = Mathf.Clamp(value, 1, 50);
                if (!SetPropertyUtility.SetStruct(ref _row, value))
                    return;
                UpdateItems();
            }
        }

        [Range(0, 50)]
        [SerializeField]
        private int _col;

        public int Col
        {
            get { return _col; }
            set
            {
                value = Mathf.Clamp(value, 1, 50);
                if (!SetPropertyUtility.SetStruct(ref _col, value))
                    return;
                // The grid's constraintCount is kept equal to Col, so each row holds Col cells.
                GridLayoutGroup.constraintCount = value;
                UpdateItems();
            }
        }

        public int Count { get => Cards.Count; }

        /// <summary>
        /// Looked up once and cached. CreateCard reads the backing field directly, so this getter
        /// must have run first, as Refresh does.
        /// </summary>
        private GridLayoutGroup GridLayoutGroup => _gridLayoutGroup ?? (_gridLayoutGroup = GetComponent<GridLayoutGroup>());

        public Card Get(int index)
        {
            return Cards[index];
        }

        private void OnEnable()
        {
            // The list is rebuilt from the hierarchy in child order, so it matches what is
            // actually under the object, even after cards were added or removed outside this
            // class.
            Cards = GetComponentsInChildren<Card>().ToList();
            Refresh();
        }

        private void UpdateCellSize()
        {
            GridLayoutGroup.cellSize = CardUtils.GetCardSize(CardStyle);
        }

        /// <summary>
        /// Cards are removed from the end, and new ones are appended. With Col 3 and Row 2 the
        /// target is 6: eight cards lose indices 7 and then 6, while four cards gain two new ones.
        /// </summary>
        private void UpdateItems()
        {
            var count = Count;
            var totalCount = Col * Row;

            if (count > totalCount)
            {
                for (var i = count; i > totalCount; i--)
                {
                    var index = i - 1;
                    var card = Cards[index];
                    Cards.RemoveAt(index);
                    DestroyImmediate(card.gameObject);
                }
            }
            else
            {
                //生成Card 并进行初始化
                for (var i = Cards.Count; i < totalCount; i++)
                {
                    var card = CreateCard();
                    Cards.Add(card);
                }
            }
        }

        private void UpdateStyle()
        {
            foreach (var card in Cards)
                card.CardStyle = CardStyle;
        }

        private Card CreateCard()
        {
            var card = CardCreator.Create().GetComponent<Card>();
            // Uses the cached _gridLayoutGroup field, which stays null until the GridLayoutGroup
            // property has been read at least once.
            Utility.SetParentAndAlign(card.gameObject, _gridLayoutGroup.gameObject);
            // Each card needs a Toggle component. The toggles share this object's ToggleGroup, so
            // grid selection follows that group's rules.
            card.GetComponent<Toggle>().group = GetComponent<ToggleGroup>();
            card.CardStyle = CardStyle;
            return card;
        }

        public void Refresh()
        {
            GridLayoutGroup.constraintCount = Col;
            UpdateCellSize();
            UpdateItems();
            UpdateStyle();
        }

        /// <summary>
        /// AddCard and InsertCard ignore Row and Col, so the next UpdateItems, through Refresh or a
        /// Row or Col change, trims or refills the list back to Row*Col.
        /// </summary>
        public Card AddCard()
        {
            var card = CreateCard();
            Cards.Add(card);
            return card;
        }

        public Card InsertCard(int index)
        {
            var card = CreateCard();
            Cards.Insert(index, card);
            // Moving the new card to the same sibling position keeps hierarchy order equal to list
            // order, which OnEnable depends on when it rebuilds Cards.
            card.transform.SetSiblingIndex(index);
            return card;
        }

        public void RemoveCard(Card card)
        {
            // The card's object is destroyed even when it was not in Cards.
            Cards.Remove(card);
            DestroyImmediate(card.gameObject);
        }

        private MultiLineColumnScrollView _scrollGridView;

        //Gridview
        public ScrollGridViewType ScrollGridViewType
        {
            get { return ScrollGridView.ScrollGridViewType; }
            set { ScrollGridView.ScrollGridViewType = value; }
        }

        public GridLayoutGroup.Constraint Constraint
        {
            get { return ScrollGridView.Constraint; }
            set { ScrollGridView.Constraint = value; }
        }

        public int ConstraintCount
        {
            get { return ScrollGridView.ConstraintCount;}
            set { ScrollGridView.ConstraintCount = value;}
        }

        public Single HorizontalScrollbarSpacing
        {
            get { return ScrollGridView.HorizontalScrollbarSpacing; }
            set { ScrollGridView.HorizontalScrollbarSpacing = value; }
        }

        public Single VerticalScrollbarSpacing
        {
            get { return ScrollGridView.VerticalScrollbarSpacing; }
            set { ScrollGridView.VerticalScrollbarSpacing = value; }
        }

        /// <summary>
        /// Searched for once among the children and cached. Each forwarding property above needs
        /// such a child to exist, because this getter returns null otherwise.
        /// </summary>
        public MultiLineColumnScrollView ScrollGridView
        {
            get {
                if (_scrollGridView == null)
                    _scrollGridView = transform.GetComponentInChildren<MultiLineColumnScrollView>();
                return _scrollGridView; 
            }
        }
    }
}
