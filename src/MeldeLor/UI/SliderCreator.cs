using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A SliderExtension on the UguiSliderCreator tree: ImageSpriteSwaps on "Background",
    /// "Fill Area/Fill" and "Handle Slide Area/Handle" for its skin, and the roots that its node
    /// style and add-ons look up, each hidden until it is turned on: "Node" ("NodeGroup" and the
    /// inactive node "Template" with its "Text"), "Extremum" ("Min", "Max"), "InputField", "Label"
    /// and "Handle Slide Area/Handle/Popover/Text".
    /// </summary>
    public class SliderCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = new UguiSliderCreator().Create();
            var handle = root.transform.Find("Handle Slide Area/Handle").gameObject;
            root.transform.Find("Background").gameObject.AddComponent<ImageSpriteSwap>();
            root.transform.Find("Fill Area/Fill").gameObject.AddComponent<ImageSpriteSwap>();
            handle.AddComponent<ImageSpriteSwap>();

            // The node style places the nodes from the left edge of NodeGroup, over the slider's
            // width, and sets each label's offset itself.
            var node = Hidden(Stretched("Node", root));
            Stretched("NodeGroup", node);
            var template = UICreator.CreateUIObject("Template", node);
            template.AddComponent<Image>();
            Place(template, new Vector2(0f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(10f, 10f), Vector2.zero);
            Label("Text", template, TextAnchor.MiddleCenter);
            template.SetActive(false);

            // The extremes sit under the two ends of the slider.
            var extremum = Hidden(Stretched("Extremum", root));
            Place(Label("Min", extremum, TextAnchor.MiddleCenter), new Vector2(0f, 0.5f), new Vector2(0.5f, 0.5f),
                new Vector2(40f, UIConfig.ThinHeight), new Vector2(0f, -20f));
            Place(Label("Max", extremum, TextAnchor.MiddleCenter), new Vector2(1f, 0.5f), new Vector2(0.5f, 0.5f),
                new Vector2(40f, UIConfig.ThinHeight), new Vector2(0f, -20f));

            // The entry box and the percentage label sit right of the slider.
            var inputField = new UguiInputFieldCreator().Create(root);
            Place(Hidden(inputField), new Vector2(1f, 0.5f), new Vector2(0f, 0.5f), new Vector2(60f, UIConfig.ThickElementSize.y),
                new Vector2(10f, 0f));
            Place(Hidden(Label("Label", root, TextAnchor.MiddleLeft)), new Vector2(1f, 0.5f), new Vector2(0f, 0.5f),
                new Vector2(50f, UIConfig.ThinHeight), new Vector2(15f, 0f));

            // The popover stands on top of the handle and shows the value.
            var popover = UICreator.CreateUIObject("Popover", handle);
            UICreator.AddSlicedImage(popover, UIConfig.DefaultSelectableColor);
            Place(Hidden(popover), new Vector2(0.5f, 1f), new Vector2(0.5f, 0f), new Vector2(40f, UIConfig.ThinHeight), Vector2.zero);
            UICreator.Stretch(Label("Text", popover, TextAnchor.MiddleCenter).GetComponent<RectTransform>(), Vector2.zero, Vector2.zero);

            root.AddComponent<SliderExtension>();
            return root;
        }

        private static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        private static GameObject Stretched(string name, GameObject parent)
        {
            var go = UICreator.CreateUIObject(name, parent);
            UICreator.Stretch(go.GetComponent<RectTransform>(), Vector2.zero, Vector2.zero);
            return go;
        }

        private static GameObject Label(string name, GameObject parent, TextAnchor alignment)
        {
            var go = UICreator.CreateText(name, parent, alignment);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(40f, UIConfig.ThinHeight);
            return go;
        }

        private static void Place(GameObject go, Vector2 anchor, Vector2 pivot, Vector2 size, Vector2 position)
        {
            var rect = go.GetComponent<RectTransform>();
            rect.anchorMin = rect.anchorMax = anchor;
            rect.pivot = pivot;
            rect.sizeDelta = size;
            rect.anchoredPosition = position;
        }
    }
}
