/*
 * Keeps a card's parts and look in step with its serialized style, border and skin values, and it
 * also runs while editing because of ExecuteInEditMode. On its first enable it rebuilds the
 * Container's children for the stored style and applies the skin. A change to CardStyle repeats
 * that rebuild, a border change only resizes the toggle target and checkmark, and a new SkinSuite
 * reapplies the skin. Child objects are looked up through CardUtils' fixed paths and cached on
 * first use.
 */
using System;
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    [ExecuteInEditMode]
    public class Card : MonoBehaviour
    {
        #region Properties

        public enum Style
        {
            Resources,
            BigImage,
            Audio,
        }

        /// <summary>
        /// The serialized layout choice; OnEnable rebuilds from it, so the value saved in a scene
        /// or prefab decides which parts the card has after loading.
        /// </summary>
        [SerializeField] Style _style = Style.Resources;
        /// <summary>
        /// This property has its own backing store, so reading or writing it does not touch _style,
        /// the layout or the skin.
        /// </summary>
        [Obsolete] public Style CurrentStyle { get; set; }

        /// <summary>
        /// Distances the toggle graphics reach past the card's edges; UpdateBorder negates left and
        /// bottom so that a positive value always grows outward.
        /// </summary>
        [SerializeField] float _leftBorder = 0;
        [SerializeField] float _rightBorder = 0;
        [SerializeField] float _topBorder = 0;
        [SerializeField] float _botBorder = 0;

        private ISkinSuite _skinSuite;

        #endregion

        #region Getters

        private RectTransform _toggleTargetRectTransform;
        /// <summary>
        /// Looked up lazily; Unity's overloaded == treats a destroyed object as null, so a
        /// destroyed target is looked up again instead of being reused.
        /// </summary>
        private RectTransform ToggleTargetRectTransform
        {
            get
            {
                if (_toggleTargetRectTransform == null)
                    _toggleTargetRectTransform = CardUtils.GetToggleTarget(gameObject).GetComponent<RectTransform>();

                return _toggleTargetRectTransform;
            }
        }

        private RectTransform _toggleTargetCheckmarkRectTransform;
        private RectTransform ToggleTargetCheckmarkRectTransform
        {
            get
            {
                if (_toggleTargetCheckmarkRectTransform == null)
                    _toggleTargetCheckmarkRectTransform =
                        CardUtils.GetToggleCheckmark(gameObject).GetComponent<RectTransform>();

                return _toggleTargetCheckmarkRectTransform;
            }
        }

        GameObject _container;
        /// <summary>
        /// The same lazy lookup for the Container child that CreateStyle empties and refills.
        /// </summary>
        GameObject Container
        {
            get
            {
                if (_container == null)
                    _container = CardUtils.GetContainer(this.gameObject);

                return _container;
            }
        }

        #endregion

        #region Mono

        /// <summary>
        /// Not serialized, so every new or reloaded instance starts false and rebuilds once.
        /// </summary>
        [NonSerialized] private bool _init = false;

        /// <summary>
        /// Only the first enable of an instance rebuilds and skins the card; disabling and enabling
        /// again keeps the existing children.
        /// </summary>
        void OnEnable()
        {
            if (_init)
                return;
            _init = true;
            UpdateStyle();
        }

        #endregion

        #region Set

        /// <summary>
        /// Empties Container and then has CardUtils size the root and build the parts for the
        /// style. It does not reapply the skin, so a direct caller must follow it with RefreshSkin.
        /// </summary>
        public void CreateStyle(Style style)
        {
            _style = style;

            var container = Container;
            
            // Iterates from the last index down so that removals never shift the indices still to
            // visit. DestroyImmediate removes the old parts before the new ones, which have the
            // same names, are created and found by path.
            for (int i = container.transform.childCount - 1; i >= 0; i--)
                DestroyImmediate(container.transform.GetChild(i).gameObject);
            
            CardUtils.Create(gameObject, container, style);
        }

        void UpdateStyle()
        {
            CreateStyle(_style);
            RefreshSkin();
        }

        /// <summary>
        /// Example: all four borders at 4 give offsetMin (-4,-4) and offsetMax (4,4). Both
        /// stretched graphics then reach 4 units past every edge of the card.
        /// </summary>
        void UpdateBorder()
        {
            var min = new Vector2(-LeftBorder, -BotBorder);
            var max = new Vector2(RightBorder, TopBorder);

            ToggleTargetRectTransform.offsetMin = min;
            ToggleTargetRectTransform.offsetMax = max;
            ToggleTargetCheckmarkRectTransform.offsetMin = min;
            ToggleTargetCheckmarkRectTransform.offsetMax = max;
        }

        #endregion

        #region SkinSuite

        public ISkinSuite SkinSuite
        {
            get { return _skinSuite; }
            // Assigning the same instance does nothing, and a different one is applied at once.
            // Assigning null stops later refreshes but leaves the last applied skin in place.
            set
            {
                if (_skinSuite == value)
                    return;

                _skinSuite = value;
                RefreshSkin();
            }
        }

        /// <summary>
        /// Does nothing while no suite is set.
        /// </summary>
        public void RefreshSkin()
        {
            if (_skinSuite != null)
                _skinSuite.Apply(gameObject);
        }

        #endregion

        #region StyleProperty

        public Style CardStyle
        {
            get { return _style; }
            set
            {
                // When SetStruct reports that nothing changed, the method returns early, so only a
                // real change rebuilds and reskins the card.
                if (!SetPropertyUtility.SetStruct(ref _style, value))
                    return;

                UpdateStyle();
            }
        }

        public float LeftBorder
        {
            get { return _leftBorder; }
            set
            {
                // Only a changed value resizes the toggle graphics; the other three borders follow
                // the same rule.
                if (SetPropertyUtility.SetStruct(ref _leftBorder, value))
                    UpdateBorder();
            }
        }

        public float RightBorder
        {
            get { return _rightBorder; }
            set
            {
                if (SetPropertyUtility.SetStruct(ref _rightBorder, value))
                    UpdateBorder();
            }
        }

        public float TopBorder
        {
            get { return _topBorder; }
            set
            {
                if (SetPropertyUtility.SetStruct(ref _topBorder, value))
                    UpdateBorder();
            }
        }

        public float BotBorder
        {
            get { return _botBorder; }
            set
            {
                if (SetPropertyUtility.SetStruct(ref _botBorder, value))
                    UpdateBorder();
            }
        }

        #endregion
    }
}
