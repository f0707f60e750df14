using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI {
    /// <summary>
    /// Skins a tree built by TreeCreator. It loads the expanded and collapsed icons under
    /// DefaultIdentifier and sets them on the hidden standalone expander and on each template's
    /// expander. Only these four fixed paths are changed. It then skins the "Scroll View" child
    /// with the background image through ScrollviewLocalSkinSuite.
    /// </summary>
    public class TreeLocalSkinSuite : ISkinSuite {
        public string DefaultIdentifier { get; set; } = "Tree_@1x";
        public TreeSkinDefine TreeSkinDefine { get; set; } = new TreeSkinDefine();

        public void Apply(GameObject target) {
            // The assignments run inside the callback given to Load, with whatever sprite it
            // passes.
            SkinSuiteUtility.Load(DefaultIdentifier, TreeSkinDefine.Expanded, (sprite) => {
                target.transform.Find("Expander/Expanded").GetComponent<Image>().sprite = sprite;
                target.transform.Find("RootTemplate/Expander/Expanded").GetComponent<Image>().sprite = sprite;
                target.transform.Find("NodeTemplate/Expander/Expanded").GetComponent<Image>().sprite = sprite;
                target.transform.Find("LeafTemplate/Expander/Expanded").GetComponent<Image>().sprite = sprite;
            });

            SkinSuiteUtility.Load(DefaultIdentifier, TreeSkinDefine.Collapsed, (sprite) => {
                target.transform.Find("Expander/Collapsed").GetComponent<Image>().sprite = sprite;
                target.transform.Find("RootTemplate/Expander/Collapsed").GetComponent<Image>().sprite = sprite;
                target.transform.Find("NodeTemplate/Expander/Collapsed").GetComponent<Image>().sprite = sprite;
                target.transform.Find("LeafTemplate/Expander/Collapsed").GetComponent<Image>().sprite = sprite;
            });

            // The nested initializer sets Background on the ScrollviewSkinDefine the suite already
            // holds rather than replacing it.
            ScrollviewLocalSkinSuite scrollviewSkinSuite = new ScrollviewLocalSkinSuite {
                DefaultIdentifier = DefaultIdentifier,
                ScrollviewSkinDefine = { Background = TreeSkinDefine.BgImg }
            };

            scrollviewSkinSuite.Apply(target.transform.Find("Scroll View").gameObject);

        }
    }

    /// <summary>
    /// Sprite names resolved within the skin named by DefaultIdentifier.
    /// </summary>
    public class TreeSkinDefine {
        public string BgImg = "树状目录_面板_选择列表";


        public string Expanded = "图标_向下_纯色_16px";

        public string Collapsed = "图标_向右_纯色_16px";
    }
}
