/*
 * Holds one tab: the Toggle shown in the option strip, the content object it switches, and the
 * index it was created for. The constructor rejects null arguments, names both objects after the
 * index and writes the option name into the Text of the toggle's child named "Label"; for index 2
 * that gives "Option2" and "Container2".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{

    /// <summary>
    /// 选项卡页面数据
    /// </summary>
    [Serializable]
    public class TabPage
    {

        [SerializeField]
        private Toggle _option;

        [SerializeField]
        private GameObject _context;

        private readonly Text _optionText;

        /// <summary>
        /// The index and the names are set once here; TabControl does not change them when pages
        /// shift.
        /// </summary>
        private readonly int _index;

        public int Index { get => _index; }

        public Toggle Option
        {
            get => _option;
        }

        public Text OptionText { get => _optionText; }

        public GameObject Container
        {
            get => _context;
        }

        public TabPage(Toggle option, GameObject context, int index)
        {
            if (option == null)
            {
                throw new ArgumentNullException("option");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _index = index;

            _option = option;
            _context = context;

            var optionItemName = GetOptionItemName(index);
            var contextItemName = GetContextItemName(index);

            _optionText = option.transform.Find("Label").GetComponent<Text>();

            _optionText.text = optionItemName;

            _option.name = optionItemName;
            _context.name = contextItemName;
        }



        private string GetContextItemName(int index)
        {
            return "Container" + index;
        }

        private string GetOptionItemName(int index)
        {
            return "Option" + index;
        }
    }
}
