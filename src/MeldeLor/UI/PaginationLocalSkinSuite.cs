/*
 * Skins a pagination control's previous and next buttons. For each button it builds a
 * ButtonLocalSkinSuite that shares this suite's DefaultIdentifier and takes its four state keys
 * from the matching Pre* or Nxt* keys of PaginationSkinDefine. It then applies those suites to the
 * buttons returned by PaginationUtils.GetLeftBtn and GetRightBtn.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    public class PaginationLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Pagination_@1x";

        /// <summary>
        /// 应用皮肤
        /// </summary>
        /// <param name="target">目标控件</param>
        public void Apply(GameObject target)
        {
            // Both button suites are built again on every Apply, so changes to DefaultIdentifier
            // or PaginationSkinDefine take effect on the next call.
            ButtonLocalSkinSuite previousSkinSuite = new ButtonLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine() { Disable = this.PaginationSkinDefine.PreBtnDisabled, Highlight = this.PaginationSkinDefine.PreBtnHighlighted, Normal = this.PaginationSkinDefine.PreBtnNormal, Pressed = this.PaginationSkinDefine.PreBtnPressed }
            };
            previousSkinSuite.Apply(PaginationUtils.GetLeftBtn(target));
            
            ButtonLocalSkinSuite nextSkinSuite = new ButtonLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine() { Disable = this.PaginationSkinDefine.NxtBtnDisabled, Highlight = this.PaginationSkinDefine.NxtBtnHighlighted, Normal = this.PaginationSkinDefine.NxtBtnNormal, Pressed = this.PaginationSkinDefine.NxtBtnPressed }
            };
            nextSkinSuite.Apply(PaginationUtils.GetRightBtn(target));

        }

        /// <summary>
        /// The field starts with a default PaginationSkinDefine. Apply reads it each time it runs.
        /// </summary>
        public PaginationSkinDefine PaginationSkinDefine = new PaginationSkinDefine();
    }
}
