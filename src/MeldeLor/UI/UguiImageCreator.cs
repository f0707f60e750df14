using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// A uGUI Image: Create makes a 100x100 "Image", Create(target) adds the Image to target.
    /// </summary>
    public class UguiImageCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var go = UICreator.CreateUIElementRoot("Image", new Vector2(100f, 100f));
            return Create(go);
        }

        public override GameObject Create(GameObject target)
        {
            target.AddComponent<Image>();
            return target;
        }
    }
}
