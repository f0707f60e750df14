/*
 * Asset names that SelectListLocalSkinSuite loads for the icons, panel and item highlight.
 */
namespace MeldeLor.UI
{
    public class SelectListSkinSuiteDefine
    {
        public string RadioSelect = "图标_单项选择_蓝_16PX";
        public string CheckboxSelect = "图标_多选选择_蓝_16PX";
        public string Background = "选择列表_面板_底板";
        public string Highlight = "选择列表_面板_底板2";
    }
}
