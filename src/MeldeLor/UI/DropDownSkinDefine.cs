namespace MeldeLor.UI
{
    /// <summary>
    /// Asset names for a drop-down: its panel and states, its arrow and the items of its template.
    /// The suites that use it set the names they need.
    /// </summary>
    public class DropDownSkinDefine
    {
        public string Background { get; set; }
        public string PanelBlockHightLight { get; set; }
        public string PanelBlockPressed { get; set; }
        public string PanelBlockDisabled { get; set; }
        public string DownLevelArrowNormal { get; set; }
        public string DownLevelArrowHightLight { get; set; }
        public string DownLevelArrowDisable { get; set; }
        public string SelectAreaNormal { get; set; }
        public string SelectAreaNormal_SMAL { get; set; }
    }
}
