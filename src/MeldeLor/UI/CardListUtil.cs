/*
 * Creates a card list root that sets its children in a three-column grid and sizes itself to that
 * grid's preferred size. The root also carries a ToggleGroup that the children's toggles can be
 * joined to.
 */
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public static class CardListUtil
    {
        #region Create

        public static UnityEngine.GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("CardList", UnityEngine.Vector2.one * 200);
            var gridLayoutGroup = root.AddComponent<GridLayoutGroup>();
            gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            // With 7 cards the grid has three rows: two full rows and a last row with one card.
            gridLayoutGroup.constraintCount = 3;
            var contentSizeFitter = root.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            root.AddComponent<ToggleGroup>();

            return root;
        }

        #endregion
    }
}
