using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// The project's Image: a uGUI Image with an ImageExtend beside it.
    /// </summary>
    public class ImageCreator : UguiImageCreator
    {
        public override GameObject Create(GameObject target)
        {
            base.Create(target);
            target.AddComponent<ImageExtend>();
            return target;
        }
    }
}
