/*
 * Holds the asset names a card skin can use: one for each panel state, one for each title bar
 * state, the corner mark and the download icon. Each name can be changed per instance.
 * CardLocalSkinSuite reads Normal, TitleNormal, Corner and Download.
 */
namespace MeldeLor.UI
{
    public class CardSkinDefine
    {
        public string Highlight { get; set; } = "卡片_面板_底板_highlighted";
        
        public string Disable { get; set; } = "卡片_面板_底板_disabled";
        
        public string Normal { get; set; } = "卡片_面板_底板_normal";
        
        public string Selected { get; set; } = "卡片_面板_底板_selected";
        
        public string TitleHighlight { get; set; } = "卡片_面板_标题栏_highlighted";
        
        public string TitleDisable { get; set; } = "卡片_面板_标题栏_disabled";
        
        public string TitleNormal { get; set; } = "卡片_面板_标题栏_normal";
        
        public string TitleSelected { get; set; } = "卡片_面板_标题栏_selected";
        
        public string Corner { get; set; } = "卡片_面板_角标";
        
        public string Download { get; set; } = "图标_下载_纯色_32px";
    }
}
