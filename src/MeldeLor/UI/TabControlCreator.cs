using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// 选项卡控件创建器
    /// </summary>
    public class TabControlCreator : ControlCreator
    {
        /// <summary>
        /// A TabControlSize tab control: Initialize builds the option strip and the containers,
        /// then it gets the fewest pages it may hold.
        /// </summary>
        public override GameObject Create()
        {
            var root = UICreator.CreateUIElementRoot("TabControl", TabControlDefine.TabControlSize);
            var tabControl = root.AddComponent<TabControl>();
            tabControl.Initialize();
            for (int i = 0; i < TabControlDefine.MinTabPageCount; i++)
            {
                tabControl.AddTabPage();
            }

            return root;
        }
    }
}
