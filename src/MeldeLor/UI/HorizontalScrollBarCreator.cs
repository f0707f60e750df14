using UIFramework.ObjectStatus;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// A HorizontalScrollBar: "LeftButton" and "RightButton" at its ends, the "Background" track
    /// between them and the "Background/ScrollHandler" that moves along it, each with the
    /// ObjectStatus that reports its presses and selection.
    /// </summary>
    public class HorizontalScrollBarCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("HorizontalScrollBar", new Vector2(160f, UIConfig.ThinHeight));

            var background = UICreator.CreateUIObject("Background", root);
            UICreator.AddSlicedImage(background, UIConfig.PanelColor);
            UICreator.Stretch(background.GetComponent<RectTransform>(), new Vector2(UIConfig.ThinHeight, 0f),
                new Vector2(-UIConfig.ThinHeight, 0f));
            background.AddComponent<ObjectStatus>();

            // The bar moves the handle's centre along the track from its left edge.
            var handle = UICreator.CreateUIObject("ScrollHandler", background);
            UICreator.AddSlicedImage(handle, UIConfig.DefaultSelectableColor);
            var handleRect = handle.GetComponent<RectTransform>();
            handleRect.anchorMin = Vector2.zero;
            handleRect.anchorMax = new Vector2(0f, 1f);
            handleRect.sizeDelta = new Vector2(UIConfig.ThinHeight, 0f);
            handle.AddComponent<ObjectStatus>();

            CreateButton("LeftButton", "<", root, 0f);
            CreateButton("RightButton", ">", root, 1f);

            root.AddComponent<HorizontalScrollBar.HorizontalScrollBar>();
            return root;
        }

        private static void CreateButton(string name, string caption, GameObject root, float end)
        {
            var button = UICreator.CreateButton(name, root, caption);
            UICreator.Place(button, new Vector2(end, 0.5f), Vector2.zero, new Vector2(UIConfig.ThinHeight, UIConfig.ThinHeight));
            button.AddComponent<ObjectStatus>();
        }
    }
}
