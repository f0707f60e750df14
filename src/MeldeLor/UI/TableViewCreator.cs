/*
 * Builds a TableView control: a 100×100 UI root named TableViewControl that holds a TableView
 * component and a child named Root with a VerticalLayoutGroup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 创建tableview
    /// </summary>
    public class TableViewCreator : ControlCreator
    {
        private readonly Vector2 _size;
        public TableViewCreator()
        {
            _size = new Vector2(100,100);
        }
        
        public override GameObject Create()
        {
            GameObject tableViewObject = UICreator.CreateUIElementRoot("TableViewControl", _size);
            TableView tableView = tableViewObject.AddComponent<TableView>();
            GameObject root = UICreator.CreateUIObject("Root", tableViewObject);
            root.AddComponent<VerticalLayoutGroup>();
            // Called last, once the Root child and its layout group exist.
            tableView.InitTableView();
            return tableViewObject;
        }
    }
}
