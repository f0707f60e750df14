/*
 * Builds a complete Banner control in code and returns its root: a transparent 200 by 200 image
 * holding the item template, the carousel view, a page strip, and a thumbnail strip made of a
 * scroll view and two arrow buttons. The names ItemTemp, ThumbView, Lbtn and Rbtn matter, because
 * Banner and BannerLocalSkinSuite find those children by name or path. The Banner component is
 * attached last, once every part it looks up exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class BannerCreator : ControlCreator
    {
        public override GameObject Create()
        {
            GameObject root = UICreator.CreateUIElementRoot("Banner", new Vector2(200, 200));
            UguiImageCreator imgCreator = new UguiImageCreator();
            imgCreator.Create(root);
            Image rootImg = root.GetComponent<Image>();
            // Alpha 0 makes the root image invisible, so only its children show.
            rootImg.color = new Color(0f, 0f, 0f, 0f);

            GameObject itemTemp = UICreator.CreateUIObject("ItemTemp", root);
            imgCreator.Create(itemTemp);
            RectTransform tempRect = itemTemp.GetComponent<RectTransform>();
            tempRect.sizeDelta = new Vector2(200, 200);
            itemTemp.AddComponent<BannerItem>();
            // The template starts grey-blue; Banner's Sprites setter turns it white once sprites
            // are assigned.
            itemTemp.GetComponent<Image>().color = new Color32(211, 220, 230, 255);

            GameObject viewGo = UICreator.CreateUIObject("BannerView", root);
            viewGo.AddComponent<BannerView>();

            Selectable selectable = root.AddComponent<Selectable>();
            // With no transition the Selectable never tints anything on hover or press.
            selectable.transition = Selectable.Transition.None;

            PaginationCreator pagiCreator = new PaginationCreator();
            GameObject pagiObj = pagiCreator.Create();
            pagiObj.transform.SetParent(root.transform);
            RectTransform pagiRect = pagiObj.GetComponent<RectTransform>();
            pagiRect.sizeDelta = new Vector2(200, 30);
            // The page strip is bottom-centred, 30 units below the banner, the same placement
            // Banner's horizontal style gives it.
            SetRectOffset(pagiRect);

            Pagination pagi = pagiObj.GetComponent<Pagination>();
            pagi.PageStyle = Pagination.Style.Image;
            // Banner's Sprites setter later replaces Amount with the sprite count.
            pagi.Amount = 1; // 显示轮播总片数
            pagi.DisplayAmount = 1; // 显示条数

            GameObject thumbView = UICreator.CreateUIObject("ThumbView", root);
            RectTransform thumbRect = thumbView.GetComponent<RectTransform>();
            thumbRect.sizeDelta = new Vector2(200, 30);
            thumbRect.anchoredPosition = new Vector2(0, -115);

            UguiScrollViewCreator scrollCreator = new UguiScrollViewCreator();
            GameObject scrollObj = scrollCreator.Create();
            scrollObj.transform.SetParent(thumbView.transform);
            RectTransform scrollRect = scrollObj.GetComponent<RectTransform>();
            scrollRect.sizeDelta = new Vector2(125, 30);
            // The scroll area is 125 wide and shifted 35 units left, which keeps the right end of
            // the strip free for the arrow buttons.
            scrollRect.anchoredPosition = new Vector2(-35, 0);

            ScrollRect scrollCompent = scrollObj.GetComponent<ScrollRect>();
            // With the scrollbars unlinked and dragging off on both axes, the strip moves only
            // when code sets the content position, and the ScrollRect holds no link to the
            // scrollbar objects destroyed below.
            scrollCompent.horizontalScrollbar = null;
            scrollCompent.verticalScrollbar = null;
            scrollCompent.horizontal = false;
            scrollCompent.vertical = false;

            Transform sc = scrollObj.transform.Find("Viewport/Content");
            // Children keep their own width, and the ContentSizeFitter below sets Content to the
            // layout's preferred width, so Content widens as thumbnails are added while its height
            // stays at 30.
            HorizontalLayoutGroup hlayout = sc.gameObject.AddComponent<HorizontalLayoutGroup>();
            hlayout.spacing = 2;
            hlayout.childControlWidth = false;
            hlayout.childControlHeight = false;
            hlayout.childForceExpandHeight = true;
            hlayout.childForceExpandWidth = true;

            ContentSizeFitter sizeFitter = sc.gameObject.AddComponent<ContentSizeFitter>();
            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            sizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            RectTransform scRect = sc.GetComponent<RectTransform>();
            scRect.sizeDelta = new Vector2(scRect.sizeDelta.x, 30);

            GameObject horScrollbar = scrollObj.transform.Find("Scrollbar Horizontal").gameObject;
            GameObject verScrollbar = scrollObj.transform.Find("Scrollbar Vertical").gameObject;
            // DestroyImmediate removes the scrollbars before the root is returned instead of at
            // the end of the frame.
            UnityEngine.Object.DestroyImmediate(horScrollbar);
            UnityEngine.Object.DestroyImmediate(verScrollbar);

            UguiButtonCreator btnCreator = new UguiButtonCreator();
            GameObject left = btnCreator.Create();
            GameObject right = btnCreator.Create();
            left.name = "Lbtn";
            right.name = "Rbtn";
            // The labels are emptied; the arrows come from the images that BannerLocalSkinSuite
            // applies.
            left.GetComponentInChildren<Text>().text = String.Empty;
            right.GetComponentInChildren<Text>().text = String.Empty;
            left.transform.SetParent(thumbView.transform);
            right.transform.SetParent(thumbView.transform);
            RectTransform leftRect = left.GetComponent<RectTransform>();
            RectTransform rightRect = right.GetComponent<RectTransform>();
            // Both buttons are 30 by 30 and anchored at the strip's bottom-right corner: Rbtn sits
            // at the corner and Lbtn 30 units to its left, so the two touch.
            SetBtnRectOffset(leftRect, new Vector2(-30, 0));
            SetBtnRectOffset(rightRect, new Vector2(0, 0));

            thumbView.AddComponent<ThumbScrollview>();
            // Banner's Awake looks up BannerView, BannerItem, Pagination and ThumbScrollview among
            // the children, so all of them must exist before it is added.
            root.AddComponent<Banner>();

            return root;
        }

        private void SetBtnRectOffset(RectTransform rect, Vector2 anchor)
        {
            rect.anchorMax = new Vector2(1f, 0f);
            rect.anchorMin = new Vector2(1f, 0f);
            rect.pivot = new Vector2(1f, 0f);
            rect.sizeDelta = new Vector2(30f, 30f);
            rect.anchoredPosition = anchor;
        }


        private void SetRectOffset(RectTransform rect)
        {
            rect.anchorMax = new Vector2(0.5f, 0f);
            rect.anchorMin = new Vector2(0.5f, 0f);
            rect.pivot = new Vector2(0.5f, 0f);
            rect.anchoredPosition = new Vector2(0, -30f);
        }

        public override GameObject Create(GameObject target)
        {
            // Only standalone creation is offered; building into an existing object throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
