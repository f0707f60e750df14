/*
 * Builds a vertical list control from a generic scroll view. Horizontal scrolling and its bar are
 * switched off, the vertical bar is stretched down to the bottom, and the Content panel gets a
 * layout that grows with its children. One inactive Item template is then placed under the list
 * root, and after that the List component is attached. The template is a button whose label is
 * hidden and replaced by Icon and Head images plus a Text column holding Title and Content texts,
 * the child names that ListItem looks up.
 */
using MeldeLor.UI.Skin;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI.List
{
    /// <summary>
    ///列表创建器
    /// </summary>
    public class ListCreator : ControlCreator
    {
        public override GameObject Create()
        {
            ScrollviewCreator creator = new ScrollviewCreator();
            GameObject list = creator.Create();
            ScrollRect scrollRect = list.GetComponent<ScrollRect>();
            //禁用横滚动
            scrollRect.horizontal = false;
            scrollRect.vertical = true;
            // With the horizontal scrollbar unlinked, ScrollRect no longer drives it, and the bar
            // object is hidden below.
            scrollRect.horizontalScrollbar = null;
            list.name = "List";

            GameObject horizontalBar = list.transform.Find("Scrollbar Horizontal").gameObject;
            horizontalBar.SetActive(false);//隐藏横滑条
            GameObject verticalBar = list.transform.Find("Scrollbar Vertical").gameObject;
            RectTransform verticalBarRect = verticalBar.GetComponent<RectTransform>();
            // Setting the bottom offset to 0 makes the vertical bar span down to the bottom of its
            // anchors.
            verticalBarRect.offsetMin = new Vector2(verticalBarRect.offsetMin.x, 0);

            ConfigContent(list);

            CreateTemplate(list.transform);

            list.AddComponent<List>();

            return list;
        }

        /// <summary>
        /// 添加项模板
        /// </summary>
        /// <param name="parent"></param>
        private void CreateTemplate(Transform parent)
        {
            UguiButtonCreator creator = new UguiButtonCreator();
            GameObject listItem = creator.Create();
            listItem.name = "Item";
            // The layout places children left to right with 5 units of left padding and spacing
            // but does not size them, so the 20x20 images and the 100-wide text column keep their
            // own sizes.
            HorizontalLayoutGroup group = listItem.AddComponent<HorizontalLayoutGroup>();
            group.padding.left = 5;
            group.spacing = 5;
            group.childAlignment = TextAnchor.MiddleLeft;
            group.childControlHeight = false;
            group.childControlWidth = false;
            group.childForceExpandHeight = false;
            group.childForceExpandWidth = false;

            listItem.transform.SetParent(parent);
            ConfigChildComp(listItem.transform);
            listItem.AddComponent<ListItem>();
            // The template is inactive, so it never shows as a list entry itself.
            listItem.SetActive(false);
        }

        /// <summary>
        /// 配置列表项额外包含组件
        /// </summary>
        /// <param name="parent"></param>
        private void ConfigChildComp(Transform parent)
        {
            // The button's own label is hidden; a new Text column holding Title and Content takes
            // over that name further down.
            parent.Find("Text").gameObject.SetActive(false);
            ImageCreator creator = new ImageCreator();
            GameObject image = creator.Create();
            image.name = "Icon";
            GameObject head = creator.Create();
            head.name = "Head";
            image.transform.SetParent(parent);
            head.transform.SetParent(parent);
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(20f, 20f);
            head.GetComponent<RectTransform>().sizeDelta = new Vector2(20f, 20f);
            // Head starts hidden, matching the Default style that ListItem shows.
            head.SetActive(false);

            GameObject text = new GameObject("Text");
            text.transform.SetParent(parent);
            // Adding a layout group gives the new object a RectTransform, which the size set below
            // relies on; the column gets a width of 100 and the item's height.
            VerticalLayoutGroup group = text.AddComponent<VerticalLayoutGroup>();
            group.childAlignment = TextAnchor.UpperLeft;
            group.childControlHeight = true;
            group.childControlWidth = true;
            group.childForceExpandHeight = true;
            group.childForceExpandWidth = true;
            RectTransform panelRect = parent.GetComponent<RectTransform>();
            group.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, panelRect.sizeDelta.y);

            UguiTextCreator textCreator = new UguiTextCreator();
            GameObject title = textCreator.Create();
            title.name = "Title";
            GameObject content = textCreator.Create();
            content.name = "Content";
            title.transform.SetParent(text.transform);
            content.transform.SetParent(text.transform);
            Text titleText = title.GetComponent<Text>();
            Text contentText = content.GetComponent<Text>();
            titleText.text = "Title item";
            contentText.text = "Content text";
            titleText.fontSize = 12;
            contentText.fontSize = 10;

            titleText.alignment = TextAnchor.MiddleLeft;
            contentText.alignment = TextAnchor.MiddleLeft;
        }

        /// <summary>
        ///配置列表滚动视图内容面板
        /// </summary>
        /// <param name="list"></param>
        private void ConfigContent(GameObject list)
        {
            GameObject content = list.transform.Find("Viewport/Content").gameObject;
            VerticalLayoutGroup group = content.AddComponent<VerticalLayoutGroup>();
            ContentSizeFitter fitter = content.AddComponent<ContentSizeFitter>();
            group.childControlHeight = true;
            group.childControlWidth = true;
            group.childForceExpandHeight = true;
            group.childForceExpandWidth = true;
            fitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            // Width is left to the layout and height follows the preferred height of the stacked
            // items, so Content grows as items are added and the view can scroll.
            fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        }
    }
}
