using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 选项卡控件创建器
    /// </summary>
    public class TabControlCreator : ControlCreator
    {
        /// <summary>
        /// A TabControlSize tab control: Initialize builds the option strip and the containers, the
        /// hidden navigation goes into the strip's viewport, then the direction lays the strip out
        /// and it gets the fewest pages it may hold.
        /// </summary>
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("TabControl", TabControlDefine.TabControlSize);
            var tabControl = root.AddComponent<TabControl>();
            tabControl.Initialize();
            CreateNavigation(root.transform.Find("OptionContainer/Viewport")).SetActive(false);
            // Setting the direction applies the layout of the current one, navigation included.
            tabControl.Direction = tabControl.Direction;
            for (int i = 0; i < TabControlDefine.MinTabPageCount; i++)
            {
                tabControl.AddTabPage();
            }

            return root;
        }

        /// <summary>
        /// A 40 x 40 square, as thick as the strip, with the previous button on its left half and
        /// the next button on its right half.
        /// </summary>
        private static GameObject CreateNavigation(Transform viewport)
        {
            var navigation = UICreator.CreateUIObject("Navigation", viewport, new Vector2(40, 40));
            CreateButton(navigation, "Previous", "<", Vector2.zero, new Vector2(0.5f, 1));
            CreateButton(navigation, "Next", ">", new Vector2(0.5f, 0), Vector2.one);
            navigation.AddComponent<NavigationBehavior>();
            return navigation;
        }

        private static void CreateButton(GameObject navigation, string name, string caption, Vector2 anchorMin,
            Vector2 anchorMax)
        {
            var button = UICreator.CreateButton(name, navigation, caption);
            var rect = button.GetComponent<RectTransform>();
            UICreator.Stretch(rect, Vector2.zero, Vector2.zero);
            rect.anchorMin = anchorMin;
            rect.anchorMax = anchorMax;
        }
    }
}
