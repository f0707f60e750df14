/*
 * Builds a 120x30 number-input control with a minus button on the left, a plus button on the right
 * and an integer input field between them. NumberInputUtils first prepares the root's hierarchy.
 * Each part is then created by a stock uGUI creator, renamed with a NumberInputUtils name and
 * parented under the root. NumberInput is attached last, so all three named children already exist
 * when it is added.
 */
using UnityEngine;

using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class NumberInputCreator : ControlCreator
    {
        public override GameObject Create()
        {
            // The 120 width fits the children exactly: the 30-wide buttons centred at -45 and +45
            // span -60..-30 and 30..60, and the 60-wide input spans -30..30.
            var obj = UICreator.CreateUIElementRoot("NumberInput", new Vector2(120, 30));
            NumberInputUtils.CreateHierarchy(obj);

            CreatePlus(obj);
            CreateMinus(obj);
            CreateInput(obj);

            obj.AddComponent<NumberInput>();
            return obj;
        }

        private static void CreatePlus(GameObject parent)
        {
            var creator = new UguiButtonCreator();
            GameObject child = creator.Create();

            // The name is what identifies this child as the plus part.
            child.name = NumberInputUtils.FuncPlus;
            var rect = child.GetComponent<RectTransform>();
            rect.localPosition = new Vector3(45, 0, 0);
            rect.sizeDelta = new Vector2(30, 30);
            // The plus and minus buttons start with an empty label.
            child.GetComponentInChildren<Text>().text = string.Empty;
            Utility.SetParentAndAlign(child, parent);
        }

        private static void CreateMinus(GameObject parent)
        {
            var creator = new UguiButtonCreator();
            GameObject child = creator.Create();

            child.name = NumberInputUtils.FuncMinus;
            var rect = child.GetComponent<RectTransform>();
            // This mirrors the plus button's +45 offset.
            rect.localPosition = new Vector3(-45, 0, 0);
            rect.sizeDelta = new Vector2(30, 30);
            child.GetComponentInChildren<Text>().text = string.Empty;
            Utility.SetParentAndAlign(child, parent);
        }

        private static void CreateInput(GameObject parent)
        {
            var creator = new UguiInputFieldCreator();
            GameObject child = creator.Create();

            child.name = NumberInputUtils.FuncInput;
            var rect = child.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(60, 30);
            var input = child.GetComponent<InputField>();
            // IntegerNumber limits typed characters to an optional sign and digits, and "0" gives
            // the field a valid starting value.
            input.contentType = InputField.ContentType.IntegerNumber;
            input.text = "0";
            // Find returns null if the input field has no child named "Text", and the GetComponent
            // call would then throw.
            child.transform.Find("Text").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            Utility.SetParentAndAlign(child, parent);
        }
    }
}
