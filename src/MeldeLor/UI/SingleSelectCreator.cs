using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A SingleSelect on the UguiToggleCreator tree, its box moved into "BackgroundArea" and its
    /// text into "LabelArea", both stretched over the toggle so the layout stays.
    /// </summary>
    public class SingleSelectCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = new UguiToggleCreator().Create();
            root.name = "SingleSelect";
            MoveInto("BackgroundArea", root.transform.Find("Background"));
            MoveInto("LabelArea", root.transform.Find("Label"));
            root.transform.Find("LabelArea/Label").GetComponent<Text>().text = "SingleSelect";
            root.AddComponent<SingleSelect>();
            return root;
        }

        private static void MoveInto(string areaName, Transform part)
        {
            var area = UICreator.CreateUIObject(areaName, part.parent.gameObject);
            UICreator.Stretch(area.GetComponent<RectTransform>(), Vector2.zero, Vector2.zero);
            part.SetParent(area.transform, false);
        }
    }
}
