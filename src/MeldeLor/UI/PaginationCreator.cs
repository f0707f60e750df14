/*
 * Builds a 190 by 30 root with a fully transparent image and adds Pagination. When the root is
 * active, the component's OnEnable runs right away and creates its buttons and style object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class PaginationCreator : ControlCreator
    {
        private readonly UguiImageCreator _imageCreator;

        public PaginationCreator()
        {
            _imageCreator = new UguiImageCreator();
        }

        public override GameObject Create()
        {
            GameObject root = _imageCreator.Create();
            root.name = "Pagination";
            root.GetComponent<RectTransform>().sizeDelta = new Vector2(190, 30);
            root.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            root.AddComponent<Pagination>();
            return root;
        }//End
    }
}
