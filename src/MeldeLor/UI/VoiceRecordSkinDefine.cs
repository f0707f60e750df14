/*
 * Holds default string keys for each visual state of the recorder's icon, its red line and five
 * bottom controls. Each state has its own value, and every value can be replaced per instance.
 */
namespace MeldeLor.UI
{
    public class VoiceRecordSkinDefine 
    {
        /// <summary>
        /// Only these three entries are auto-properties with initial values. The rest are public
        /// fields, so anything that reads properties alone sees just these three.
        /// </summary>
        public string Icon { get; set; } = "录音器_图标_音量";
        public string RedLine_Normal { get; set; } = "录音器_面板_录制指示线_normal";
        public string RedLine_Disable { get; set; } = "录音器_面板_录制指示线_disabled";

        /// <summary>
        /// Each control has four entries, one each for the normal, pressed, highlighted and
        /// disabled states.
        /// </summary>
        public string Cancel_Normal = "录音器_面板_取消录音_normal";
        public string Cancel_Presee = "录音器_面板_取消录音_pressed";
        public string Cancel_Highlighted = "录音器_面板_取消录音_highlighted";
        public string Cancel_Disable = "录音器_面板_取消录音_disabled";

        public string Play_Normal = "录音器_面板_播放录音_normal";
        public string Play_Press = "录音器_面板_播放录音_pressed";
        public string Play_Hightlighted = "录音器_面板_播放录音_highlighted";
        public string Play_Disable = "录音器_面板_播放录音_disabled";

        public string Record_Normal = "录音器_面板_中间_normal_disabled";
        public string Record_Press = "录音器_面板_中间_pressed";
        public string Record_Hightlighted = "录音器_面板_中间_highlighted";
        public string Record_Disable = "录音器_面板_中间_normal_disabled";

        public string Confirm_Normal = "录音器_面板_完成录音_normal";
        public string Confirm_Press = "录音器_面板_完成录音_pressed";
        public string Confirm_Hightlighted = "录音器_面板_完成录音_highlighted";
        public string Confirm_Disable = "录音器_面板_完成录音_disabled";
                                     
        public string Save_Noraml = "录音器_面板_保存录音_normal";
        public string Save_Press = "录音器_面板_保存录音_pressed";
        public string Save_Hightlighted = "录音器_面板_保存录音_highlighted";
        public string Save_Disable = "录音器_面板_保存录音_disabled";
    }
}
