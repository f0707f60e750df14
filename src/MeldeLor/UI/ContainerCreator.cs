/*
 * Builds a UI container. The parameterless Create makes an image through ImageCreator, names it
 * "Container" and sizes it 200 by 200. It then hands the image to Create(target), which switches
 * its Image to sliced and adds a Container component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    /// <summary>
    /// 容器创建
    /// </summary>
    public class ContainerCreator : ControlCreator
    {
        public override GameObject Create()
        {
            ImageCreator creator = new ImageCreator();
            GameObject go = creator.Create();
            go.name = "Container";
            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.sizeDelta = Vector2.one * 200;
            return Create(go);
        }

        public override GameObject Create(GameObject target)
        {
            if (target == null)
            {
                // A null target throws ArgumentException with "target" as its message.
                throw new ArgumentException("target");
            }

            // The target is expected to carry an Image already; this method adds only the
            // Container.
            Image image = target.GetComponent<Image>();
            image.type = Image.Type.Sliced;
            target.AddComponent<Container>();

            return target;
        }
    }
}
