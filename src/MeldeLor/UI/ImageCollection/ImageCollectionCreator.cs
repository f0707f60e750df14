using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Builds a 200x150 ImageCollection: its Image with the captionless "forward" button at the
    /// left edge and "next" at the right.
    /// </summary>
    public class ImageCollectionCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var root = new UguiImageCreator().Create();
            root.name = "ImageCollection";
            root.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 150f);

            CreateButton("forward", root, 0f);
            CreateButton("next", root, 1f);

            root.AddComponent<ImageCollection.ImageCollection>();
            return root;
        }

        private static void CreateButton(string name, GameObject parent, float x)
        {
            var go = UICreator.CreateButton(name, parent, string.Empty);
            UICreator.Place(go, new Vector2(x, 0.5f), Vector2.zero, new Vector2(30f, 30f));
        }
    }
}
