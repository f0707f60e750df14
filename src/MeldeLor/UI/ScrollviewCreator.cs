using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// The project's scroll view: the uGUI one with a ScrollViewExtend on the root and a
    /// ScrollbarExtend on "Scrollbar Vertical".
    /// </summary>
    public class ScrollviewCreator : UguiScrollViewCreator
    {
        public override GameObject Create()
        {
            var root = base.Create();
            root.AddComponent<ScrollViewExtend>();
            root.transform.Find("Scrollbar Vertical").gameObject.AddComponent<ScrollbarExtend>();
            return root;
        }
    }
}
