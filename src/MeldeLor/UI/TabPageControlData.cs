/*
 * Wraps the page list in a serializable holder whose constructor makes it start empty rather than
 * null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MeldeLor.UI
{

    /// <summary>
    /// TabPage集合数据
    /// </summary>
    [Serializable]
    public class TabPageControlData
    {

        [SerializeField]
        private List<TabPage> _tabPageList;

        public List<TabPage> TabPageList
        {
            get
            {
                return _tabPageList;
            }
            // The setter accepts any list, including null.
            set
            {
                _tabPageList = value;
            }
        }

        public TabPageControlData()
        {
            _tabPageList = new List<TabPage>();
        }
    }
}
