/*
 * Builds the container root for a tab context: a child named RootName under the given parent, with
 * a RectTransform and a LayoutElement both sized from TabControlDefine.ContainerSize, and keeps
 * the last one built in _contextRoot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    internal class ContainerRootCreator : IContextRootCreator
    {
        private const string RootName = "Containers";
        private GameObject _contextRoot;

        public GameObject Create(GameObject parent, Direction direction)
        {
            if (parent == null)
            {
                throw new System.ArgumentNullException("parent");
            }

            _contextRoot = CreateContext(parent);

            return _contextRoot;
        }

        private GameObject CreateContext(GameObject parent)
        {
            GameObject root = new GameObject(RootName);
            root.transform.SetParent(parent.transform);

            RectTransform rect = root.AddComponent<RectTransform>();
            rect.sizeDelta = TabControlDefine.ContainerSize;

            LayoutElement layout = root.AddComponent<LayoutElement>();
            // The minimum sizes match the rect size, so a parent layout group cannot shrink the
            // container below ContainerSize.
            layout.minHeight = TabControlDefine.ContainerSize.y;
            layout.minWidth = TabControlDefine.ContainerSize.x;
            return root;
        }
    }
}
