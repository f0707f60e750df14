/*
 * Default asset names for slider skinning. Background, fill and handle each have names for four
 * states, and the node styles have circle and rectangle names for normal and disabled. All three
 * highlight names reuse the pressed asset, and the background's disabled name reuses its normal
 * asset.
 */
namespace MeldeLor.UI
{
    public class SliderSkinDefine
    {
        public string BackgroundNormal = "滑动条_面板_normal";
        public string BackgroundPressed = "滑动条_面板_pressed";
        public string BackgroundHighlight = "滑动条_面板_pressed";
        public string BackgroundDisable = "滑动条_面板_normal";

        public string FillNormal = "滑动条_面板_当前值区域_normal";
        public string FillPressed = "滑动条_面板_当前值区域_pressed";
        public string FillHighlight = "滑动条_面板_当前值区域_pressed";
        public string FillDisable = "滑动条_面板_当前值区域_disabled";

        public string HandleNormal = "滑动条_面板_滑块_normal";
        public string HandlePressed = "滑动条_面板_滑块_pressed";
        public string HandleHighlight = "滑动条_面板_滑块_pressed";
        public string HandleDisabled = "滑动条_面板_滑块_disabled";

        public string NodeStyleCircleNormal = "滑动条_面板_圆型节点_normal";
        public string NodeStyleCircleDisable = "滑动条_面板_圆型节点_disabled";

        public string NodeStyleRectangleNormal = "滑动条_面板_条形节点_normal";
        public string NodeStyleRectangleDisable = "滑动条_面板_条形节点_disabled";
    }
}
