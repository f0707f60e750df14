/*
 * Default skin loader that reads sprites synchronously from Resources under
 * GUIExtendLibrary/Skin/Default/ plus the identifier. It loads either one named sprite or every
 * sprite in that folder, and hands the result straight to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MeldeLor.UI.Skin.Core
{
    /// <summary>
    /// 本地皮肤的资源 加载组件
    /// </summary>
    public class LocalSkinAssetLoader : ISkinAssetLoader
    {
        public void Load(string identifier, string assetName, System.Action<Sprite> callback)
        {
            var fullName = "GUIExtendLibrary/Skin/Default/" + identifier + "/" +
                           assetName;
            Sprite skinAsset = Resources.Load<Sprite>(fullName);
            // The callback runs before Load returns; a missing sprite is passed as null.
            callback?.Invoke(skinAsset);
        }

        public void Load(string identifier, System.Action<List<Sprite>> callback)
        {
            var assetDirName = "GUIExtendLibrary/Skin/Default/" + identifier + "/";
            var sprites = Resources.LoadAll<Sprite>(assetDirName);

            callback?.Invoke(new List<Sprite>(sprites));
        }
    }
}
