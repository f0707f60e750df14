/*
 * Default sprite asset names for the four visual states of a solid-colour button, one settable
 * property per state.
 */
using System;

namespace MeldeLor.UI
{
    public class ButtonSkinDefine
    {
        public String Highlight { get; set; } = "按钮_面板_纯色_highlighted";
        public String Pressed { get; set; } = "按钮_面板_纯色_pressed";
        public String Disable { get; set; } = "按钮_面板_纯色_disabled";
        public String Normal { get; set; } = "按钮_面板_纯色_normal";
    }
}
