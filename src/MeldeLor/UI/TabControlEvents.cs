/*
 * Declares concrete, serializable UnityEvent types so fields of these types can be serialized.
 * They carry a page index, a TabPage, or a bool.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MeldeLor.UI
{
    /// <summary>
    /// 标签页控制事件
    /// </summary>
    [System.Serializable]
    public class TabPageControlEvent : UnityEvent<int>
    { }

    /// <summary>
    /// Passes the TabPage object itself rather than its index.
    /// </summary>
    [System.Serializable]
    public class TabPageChangedEvent : UnityEvent<TabPage>
    { }

    /// <summary>
    /// 标签页正在变更事件
    /// </summary>
    [System.Serializable]
    public class TabPageWillChangeEvent : UnityEvent<int>
    { }

    /// <summary>
    /// 导航事件
    /// </summary>
    [System.Serializable]
    public class NavigationEvent : UnityEvent<bool>
    { }
}
