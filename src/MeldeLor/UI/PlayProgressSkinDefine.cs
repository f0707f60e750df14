/*
 * Holds default sprite names for a playback progress bar: its background, its fill, its handle in
 * normal, pressed and disabled states, and its cache area.
 */
namespace MeldeLor.UI
{
    public class PlayProgressSkinDefine
    {
        public string BackgroundNormal = "播放进度条_面板_normal";
        public string FillNormal = "播放进度条_面板_normal_面板_当前值区域_normal";

        public string HandleNormal = "播放进度条_面板_normal_面板_滑块_normal";
        public string HandlePressed = "播放进度条_面板_normal_面板_滑块_pressed";
        public string HandleDisabled = "播放进度条_面板_normal_面板_滑块_disabled";

        public string CacheNormal = "播放进度条_面板_预加载区域_纯色";
    }
}
