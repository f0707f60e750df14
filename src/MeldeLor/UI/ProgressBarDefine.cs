namespace MeldeLor.UI {
    /// <summary>
    ///     进度条的相应配置参数
    /// </summary>
    public class ProgressBarDefine {
        /// <summary>
        ///     进度条的默认最大值
        /// </summary>
        public const float DefaultMaxValue = 100f;

        /// <summary>
        ///     进度条的默认最小值
        /// </summary>
        public const float DefaultMinValue = 0f;

        /// <summary>
        ///     进度条的默认值
        /// </summary>
        public const float DefaultValue = 60f;
    }
}
