/*
 * Holds the sprite names used to skin the pagination previous and next buttons, one for each
 * button state.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public class PaginationSkinDefine
    {
        /// <summary>
        /// Each field is public and writable, so a caller can replace any default name per
        /// instance.
        /// </summary>
        public string PreBtnNormal = "分页_按钮_上一页_纯色_normal";
        public string PreBtnHighlighted = "分页_按钮_上一页_纯色_highlighted";
        public string PreBtnPressed = "分页_按钮_上一页_纯色_Pressed";
        public string PreBtnDisabled = "分页_按钮_上一页_纯色_disabled";
        public string NxtBtnNormal = "分页_按钮_下一页_纯色_normal";
        public string NxtBtnHighlighted = "分页_按钮_下一页_纯色_highlighted";
        public string NxtBtnPressed = "分页_按钮_下一页_纯色_Pressed";
        public string NxtBtnDisabled = "分页_按钮_下一页_纯色_disabled";
    }
}
