/*
 * Holds the asset names for number input skins. The first region covers the plain layout's plus
 * panel, minus panel and input box, and the second covers the list-style up and down arrow
 * buttons, each in normal, highlighted, pressed and disabled states. Every field is public and
 * writable, so a caller can change a name before handing the object to a skin suite.
 */
namespace MeldeLor.UI
{
    public class NumberInputSkinDefine
    {
        #region 纯数值输入
        public string AddHighlight = "数值输入_面板_递增面板_纯色_highlighted";
        public string AddPressed = "数值输入_面板_递增面板_纯色_pressed";
        public string AddDisable = "数值输入_面板_递增面板_纯色_disabled";
        public string AddNormal = "数值输入_面板_递增面板_纯色_normal";

        public string DecHighlight = "数值输入_面板_递减面板_纯色_highlighted";
        public string DecPressed = "数值输入_面板_递减面板_纯色_pressed";
        public string DecDisable = "数值输入_面板_递减面板_纯色_disabled";
        public string DecNormal = "数值输入_面板_递减面板_纯色_normal";

        public string InputHighlight = "数值加减_面板_输入框__纯色_highlighted";
        public string InputPressed = "数值加减_面板_输入框__纯色_pressed";
        public string InputDisable = "数值加减_面板_输入框__纯色_disabled";
        public string InputNormal = "数值加减_面板_输入框__纯色_normal";
        #endregion

        #region 列表格式数值输入
        /// <summary>
        /// The list-style region has no input names; InlineSkin reuses the Input fields above.
        /// </summary>
        public string VAddHighlight = "数值输入_按钮_向上箭头_highlighted";
        public string VAddPressed = "数值输入_按钮_向上箭头_highlighted";
        public string VAddDisable = "数值输入_按钮_向上箭头_disabled";
        public string VAddNormal = "数值输入_按钮_向上箭头_normal";

        public string VDecHighlight = "数值输入_按钮_向下箭头_highlighted";
        public string VDecPressed = "数值输入_按钮_向下箭头_highlighted";
        public string VDecDisable = "数值输入_按钮_向下箭头_disabled";
        public string VDecNormal = "数值输入_按钮_向下箭头_normal";
        #endregion
    }
}
