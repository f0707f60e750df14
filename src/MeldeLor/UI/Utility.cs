using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public static class Utility
    {
        /// <summary>
        /// Parents child under parent keeping its local position, rotation and scale, and gives the
        /// whole child tree the parent's layer. A null parent leaves the child where it is.
        /// </summary>
        public static void SetParentAndAlign(this GameObject child, GameObject parent)
        {
            if (parent == null)
                return;

            child.transform.SetParent(parent.transform, false);
            SetLayerRecursively(child, parent.layer);
        }

        public static void SetLayerRecursively(GameObject go, int layer)
        {
            go.layer = layer;
            var t = go.transform;
            for (int i = 0; i < t.childCount; i++)
                SetLayerRecursively(t.GetChild(i).gameObject, layer);
        }

        /// <summary>
        /// Tints the target graphic lighter on highlight and darker on press. Unity's ColorBlock is
        /// a struct, so the copy is edited and assigned back.
        /// </summary>
        public static void SetDefaultColorTransitionValues(Selectable selectable)
        {
            var colors = selectable.colors;
            colors.highlightedColor = new Color(0.882f, 0.882f, 0.882f);
            colors.pressedColor = new Color(0.698f, 0.698f, 0.698f);
            colors.disabledColor = new Color(0.521f, 0.521f, 0.521f);
            selectable.colors = colors;
        }
    }
}
