using UnityEngine;

namespace MeldeLor.UI {
    /// <summary>
    ///     播放进度条的相应配置参数
    /// </summary>
    public class PlayProgressDefine {
    }
}
