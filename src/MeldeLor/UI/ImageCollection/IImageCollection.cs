/*
 * Declares an image collection edited by index: add by GUID, add many from paths, remove, clear
 * and set aspect.
 */
using System.Collections.Generic;

namespace MeldeLor.UI.ImageCollection
{
    public interface IImageCollection
    {
        void SetPreserveAsepct(bool isAspect);
        void AddImage(int index, string guid);
        void AddImages(List<string> pathes);
        void RemoveImage(int index);
        void ClearAllImage();
    }
}
