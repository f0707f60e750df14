namespace MeldeLor.UI
{
    /// <summary>
    /// Sprite asset names for a drop-down: its panel, its arrow in each state, the panel's other
    /// states and the list items.
    /// </summary>
    public class DropDownSkinDefine
    {
        public string Background { get; set; }
        public string DownLevelArrowNormal { get; set; }
        public string DownLevelArrowHightLight { get; set; }
        public string DownLevelArrowDisable { get; set; }
        public string PanelBlockHightLight { get; set; }
        public string PanelBlockPressed { get; set; }
        public string PanelBlockDisabled { get; set; }
        public string SelectAreaNormal { get; set; }
        public string SelectAreaNormal_SMAL { get; set; }
    }
}
