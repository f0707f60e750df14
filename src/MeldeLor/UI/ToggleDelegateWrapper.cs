/*
 * Binds a fixed page index to a toggle's bool callback, so one IToggleHandler can tell which
 * page's toggle changed.
 */
namespace MeldeLor.UI
{
    /// <summary>
    /// Toggle处理器类包装器
    /// </summary>
    internal class ToggleDelegateWrapper
    {
        private readonly int _index;
        private readonly IToggleHandler _toggle;

        public ToggleDelegateWrapper(IToggleHandler toggle, int index)
        {
            _index = index;
            _toggle = toggle;
        }

        public void Handler(bool isOn)
        {
            _toggle?.OnToggleHandler(isOn, _index);
        }
    }
}
