/*
 * Central card helper: it fixes the child names and paths, resolves those paths under a root,
 * builds each card part and sizes a card root for a style before running that style's creator. The
 * builders attach parts under whatever target they receive, while every getter resolves a path
 * from the card root. Parts must therefore sit in the root's Container child for the getters to
 * find them. The creators live in static fields and are reused, so their Root is overwritten on
 * each Create call.
 */
using System;
using MeldeLor.UI.Editor;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public static class CardUtils
    {
        /// <summary>
        /// The builders give the created objects these names, and the paths below are built from
        /// the same names, so renaming one changes both the name and its lookup.
        /// </summary>
        const string Image = "Image";
        const string RightBg = "RightBg";
        const string LeftButton = "LeftButton";
        const string RightButton = "RightButton";
        const string TextBg = "TextBg";
        const string Text = "Text";
        const string DownloadButton = "DownloadButton";
        const string Corner = "CornerImage";
        const string Container = "Container";
        const string ToggleTarget = "Toggle Target";
        const string ToggleCheckmark = "Toggle Checkmark";

        const string ContainerPath = Container;
        /// <summary>
        /// Paths are relative to the card root and pass through Container; for example, ImagePath
        /// is Container/Image, which Transform.Find walks one name per segment.
        /// </summary>
        const string ImagePath = Container + "/" + Image;
        const string RightBgPath = Container + "/" + RightBg;
        const string LeftButtonPath = Container + "/" + LeftButton;
        const string RightButtonPath = Container + "/" + RightButton;
        const string TextBgPath = Container + "/" + TextBg;
        const string TextPath = Container + "/" + Text;
        const string DownloadButtonPath = Container + "/" + DownloadButton;
        const string CornerPath = Container + "/" + Corner;

        /// <summary>
        /// The toggle parts sit directly under the card root, next to Container, so their paths
        /// have no prefix.
        /// </summary>
        const string ToggleTargetPath = ToggleTarget;
        const string ToggleCheckmarkPath = ToggleCheckmark;
        
        /// <summary>
        /// Every getter goes through GetGameObject, which throws when the root is null or the path
        /// is missing, so callers never receive null.
        /// </summary>
        public static GameObject GetContainer(GameObject root)
        {
            return GetGameObject(root, ContainerPath);
        }
        
        public static GameObject GetToggleTarget(GameObject root)
        {
            return GetGameObject(root, ToggleTargetPath);
        }

        public static GameObject GetToggleCheckmark(GameObject root)
        {
            return GetGameObject(root, ToggleCheckmarkPath);
        }

        public static GameObject GetImage(GameObject root)
        {
            return GetGameObject(root, ImagePath);
        }

        public static GameObject GetRightBg(GameObject root)
        {
            return GetGameObject(root, RightBgPath);
        }

        public static GameObject GetLeftButton(GameObject root)
        {
            return GetGameObject(root, LeftButtonPath);
        }

        public static GameObject GetRightButton(GameObject root)
        {
            return GetGameObject(root, RightButtonPath);
        }

        public static GameObject GetTextBg(GameObject root)
        {
            return GetGameObject(root, TextBgPath);
        }

        public static GameObject GetText(GameObject root)
        {
            return GetGameObject(root, TextPath);
        }

        public static GameObject GetDownloadButton(GameObject root)
        {
            return GetGameObject(root, DownloadButtonPath);
        }

        public static GameObject GetCorner(GameObject root)
        {
            return GetGameObject(root, CornerPath);
        }

        /// <summary>
        /// Shared creators for the basic controls, reused by every builder below.
        /// </summary>
        static ImageCreator ImageCreator = new ImageCreator();
        static ButtonCreator ButtonCreator = new ButtonCreator();
        static UguiTextCreator UguiTextCreator = new UguiTextCreator();

        /// <summary>
        /// One reused creator per style; Create sets Root on the chosen one before building,
        /// because their layout code finds parts from Root.
        /// </summary>
        static AudioCardCreator AudioCardCreator = new AudioCardCreator();
        static BaseCardCreator BaseCardCreator = new BaseCardCreator();
        static BigImageCardCreator BigImageCardCreator = new BigImageCardCreator();
        static ResourcesCardCreator ResourcesCardCreator = new ResourcesCardCreator();

        /// <summary>
        /// Sizes root for the style, then builds that style's parts into target and returns what
        /// the creator returns. Target should be root's Container so that the creator's Root-based
        /// lookups find the new parts. Example: Audio sets root to 300 by 60 and runs
        /// AudioCardCreator.
        /// </summary>
        public static GameObject Create(GameObject root, GameObject target, Card.Style style)
        {
            // Sizing comes first, and an undeclared style throws inside GetCardSize before any
            // part is created.
            SetRootSize(root, GetCardSize(style));
            
            switch (style)
            {
                case Card.Style.Audio:
                    AudioCardCreator.Root = root;
                    return AudioCardCreator.Create(target);
                case Card.Style.Resources:
                    ResourcesCardCreator.Root = root;
                    return ResourcesCardCreator.Create(target);
                case Card.Style.BigImage:
                    BigImageCardCreator.Root = root;
                    return BigImageCardCreator.Create(target);
                default:
                    throw new ArgumentOutOfRangeException("style", style, null);
            }
        }

        /// <summary>
        /// Anchors are collapsed to the parent's centre so that sizeDelta becomes the actual width
        /// and height; with stretched anchors it would only add to the parent's size.
        /// </summary>
        static void SetRootSize(GameObject root, Vector2 size)
        {
            RectTransform rectTransform = root.GetComponent<RectTransform>();
            rectTransform.anchorMin = rectTransform.anchorMax = 0.5f * Vector2.one;
            rectTransform.sizeDelta = size;
        }
        
        /// <summary>
        /// Container stretches over its parent with zero offsets, so it follows the root whenever
        /// SetRootSize resizes it.
        /// </summary>
        public static void CreateContainer(GameObject target)
        {
            GameObject containerGO = UICreator.CreateUIObject(Container, target);
            RectTransform rectTransform = containerGO.GetComponent<RectTransform>();
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.offsetMin = rectTransform.offsetMax = Vector2.zero;
        }
        
        /// <summary>
        /// Places the image 15 units above its anchor at 160 by 100, and the creators may move it
        /// afterwards. No name is set here, so GetImage finds the image only under the name
        /// ImageCreator gives it.
        /// </summary>
        public static void CreateImage(GameObject target)
        {
            GameObject go = ImageCreator.Create();
            go.SetParentAndAlign(target);
            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.anchoredPosition3D = Vector3.up * 15;
            rectTransform.sizeDelta = new Vector2(160, 100);
        }

        /// <summary>
        /// The background is 200 wide and centred 50 to the right; with a centre anchor it spans x
        /// -50 to 150, which reaches the right edge of a 300 wide card.
        /// </summary>
        public static void CreateRightBg(GameObject target)
        {
            GameObject go = ImageCreator.Create();
            go.name = RightBg;
            go.SetParentAndAlign(target);
            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.anchoredPosition3D = new Vector3(50, 0, 0);
            rectTransform.sizeDelta = new Vector2(200, 60);
        }
        
        /// <summary>
        /// A 30 by 30 button; with a centre anchor on a 300 wide card, x 131.9 puts its right side
        /// at 146.9, just inside the edge at 150.
        /// </summary>
        public static void CreateDownloadButton(GameObject target)
        {
            GameObject go = ButtonCreator.Create();
            go.name = DownloadButton;
            go.SetParentAndAlign(target);
            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.anchoredPosition3D = new Vector3(131.9f, -3.2f, 0);
            rectTransform.sizeDelta = new Vector2(30, 30);
        }

        /// <summary>
        /// Makes the left and right buttons, each 80 by 30 at y -50. Their centres at x -40 and 40
        /// make them meet on the centre line. The audio creator later resizes and moves both.
        /// </summary>
        public static void CreateBtn(GameObject target)
        {
            GameObject leftButton = ButtonCreator.Create();
            leftButton.name = LeftButton;
            leftButton.SetParentAndAlign(target);
            RectTransform leftRectTransform = leftButton.GetComponent<RectTransform>();
            leftRectTransform.anchoredPosition3D = new Vector3(-40, -50, 0);
            leftRectTransform.sizeDelta = new Vector2(80, 30);
            
            GameObject rightButton = ButtonCreator.Create();
            rightButton.name = RightButton;
            rightButton.SetParentAndAlign(target);
            RectTransform rightRectTransform = rightButton.GetComponent<RectTransform>();
            rightRectTransform.anchoredPosition3D = new Vector3(40, -50, 0);
            rightRectTransform.sizeDelta = new Vector2(80, 30);
        }

        /// <summary>
        /// Pivot and anchors at (0,1) tie the 30 by 30 corner image to the card's top-left corner,
        /// whatever size the card has.
        /// </summary>
        public static void CreateCorner(GameObject target)
        {
            GameObject go = ImageCreator.Create();
            go.name = Corner;
            go.SetParentAndAlign(target);

            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.pivot = Vector2.up;
            rectTransform.anchorMin = Vector2.up;
            rectTransform.anchorMax = Vector2.up;
            rectTransform.sizeDelta = Vector2.one * 30;
        }

        /// <summary>
        /// The title bar is a button named TextBg, and its Text is stretched with a 12 unit left
        /// inset and 4 units on the other sides.
        /// </summary>
        public static void CreateText(GameObject target)
        {
            GameObject go = ButtonCreator.Create();
            go.name = TextBg;
            go.SetParentAndAlign(target);
            RectTransform backRectTransform = go.GetComponent<RectTransform>();
            backRectTransform.anchoredPosition3D = new Vector3(0, -20.4f, 0);
            backRectTransform.sizeDelta = new Vector2(160, 30);

            // GetComponentInChildren also searches go itself; if ButtonCreator's object carries no
            // Text, text is null and the next line throws.
            Text text = go.GetComponentInChildren<Text>();
            text.alignment = TextAnchor.UpperLeft;
            RectTransform textRectTransform = text.GetComponent<RectTransform>();
            textRectTransform.anchorMin = Vector2.zero;
            textRectTransform.anchorMax = Vector2.one;
            textRectTransform.offsetMin = new Vector2(12, 4);
            textRectTransform.offsetMax = new Vector2(-4, -4);
        }

        /// <summary>
        /// Adds a Toggle that starts on, plus two full-size images directly under target. Toggle
        /// Target is the graphic for selectable states, and Toggle Checkmark is the graphic shown
        /// while on. CardCreator calls this before CreateContainer, so both images come earlier
        /// among the siblings and draw behind the card's parts.
        /// </summary>
        public static void CreateToggle(GameObject target)
        {
            var toggle = target.AddComponent<Toggle>();
            toggle.isOn = true;
            
            GameObject toggleTarget = ImageCreator.Create();
            toggleTarget.name = ToggleTarget;
            toggleTarget.SetParentAndAlign(target);
            Image toggleTargetImage = toggleTarget.GetComponent<Image>();
            RectTransform toggleTargetRectTransform = toggleTarget.GetComponent<RectTransform>();
            toggleTargetRectTransform.anchorMin = Vector2.zero;
            toggleTargetRectTransform.anchorMax = Vector2.one;
            // These zero offsets are replaced by Card.UpdateBorder whenever a border changes.
            toggleTargetRectTransform.offsetMin = Vector2.zero;
            toggleTargetRectTransform.offsetMax = Vector2.zero;

            GameObject toggleCheckmark = ImageCreator.Create();
            toggleCheckmark.name = ToggleCheckmark;
            toggleCheckmark.SetParentAndAlign(target);
            Image toggleCheckmarkImage = toggleCheckmark.GetComponent<Image>();
            RectTransform toggleCheckmarkRectTransform = toggleCheckmark.GetComponent<RectTransform>();
            toggleCheckmarkRectTransform.anchorMin = Vector2.zero;
            toggleCheckmarkRectTransform.anchorMax = Vector2.one;
            toggleCheckmarkRectTransform.offsetMin = Vector2.zero;
            toggleCheckmarkRectTransform.offsetMax = Vector2.zero;

            toggle.targetGraphic = toggleTargetImage;
            toggle.graphic = toggleCheckmarkImage;
        }
        
        /// <summary>
        /// Transform.Find resolves the slash path one child name at a time and returns null when
        /// any segment is missing. A missing path becomes an exception naming the path and the
        /// root. When names repeat, only the first matching child at each level is reached.
        /// </summary>
        static GameObject GetGameObject(GameObject root, string path)
        {
            if (root == null)
                throw new ArgumentNullException("root");
            
            var child = root.transform.Find(path);
            if (child == null)
                throw new NullReferenceException(string.Format("Invalid Path {0} Root {1}", path, root));
            
            return child.gameObject;
        }

        /// <summary>
        /// These sizes match the roots made by each style's parameterless Create: 300 by 60, 160 by
        /// 130 and 160 by 100.
        /// </summary>
        public static Vector2 GetCardSize(Card.Style style)
        {
            switch (style)
            {
                case Card.Style.Audio:
                    return new Vector2(300, 60);
                case Card.Style.Resources:
                    return new Vector2(160, 130);
                case Card.Style.BigImage:
                    return new Vector2(160, 100);
                default:
                    throw new ArgumentOutOfRangeException("style", style, null);
            }
        }
    }
}
