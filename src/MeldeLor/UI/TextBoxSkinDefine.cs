/*
 * Holds the skin names for a text box panel's normal, pressed and disabled states.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class TextBoxSkinDefine
    {
        public string PanelNormal = "文本区域_面板_纯色_normal";
        public string PanelPressed = "文本区域_面板_纯色_Selected";
        public string PanelDisabled = "文本区域_面板_纯色_disabled";
    }
}
