using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A ProgressBar on the UguiSliderCreator tree with the "Text" child that its styles lay out,
    /// at ProgressBarDefine's range and value in the Liner style, and a DefaultProgressDisplay that
    /// writes the percentage into the Text.
    /// </summary>
    public class ProgressBarCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = new UguiSliderCreator().Create();
            root.name = "ProgressBar";
            UICreator.AddText(UICreator.CreateUIObject("Text", root), string.Empty);

            var slider = root.GetComponent<Slider>();
            slider.minValue = ProgressBarDefine.DefaultMinValue;
            slider.maxValue = ProgressBarDefine.DefaultMaxValue;
            slider.value = ProgressBarDefine.DefaultValue;

            var progressBar = root.AddComponent<ProgressBar>();
            progressBar.StyleMode = StyleMode.Liner;
            root.AddComponent<DefaultProgressDisplay>();
            return root;
        }
    }
}
