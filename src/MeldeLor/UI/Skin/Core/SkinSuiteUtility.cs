/*
 * A static entry point for skin loading. It holds one shared ISkinAssetLoader, which starts as
 * LocalSkinAssetLoader and can be replaced by SetLoaderStrategy. Both Load overloads validate
 * their arguments and then delegate to that loader. Callers such as ImageLocalSkinSuite always use
 * whichever loader was set last.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace MeldeLor.UI.Skin.Core
{
    /// <summary>
    /// 皮肤工具
    /// </summary>
    public static class SkinSuiteUtility
    {
        /// <summary>
        /// The loader is shared by every caller, so replacing it changes all later loads.
        /// </summary>
        private static ISkinAssetLoader _skinAssetLoader = new LocalSkinAssetLoader();

        /// <summary>
        /// 设置资源加载策略
        /// </summary>
        /// <param name="loader"></param>
        public static void SetLoaderStrategy([NotNull] ISkinAssetLoader loader)
        {
            if (loader == null)
            {
                throw new ArgumentNullException("loader");
            }

            _skinAssetLoader = loader;
        }

        /// <summary>
        /// 根据AssetName加载资源
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="assetName"></param>
        /// <param name="callback"></param>
        public static void Load(string identifier, string assetName,
            Action<Sprite> callback)
        {
            if (_skinAssetLoader == null)
            {
                throw new ArgumentNullException("皮肤资源加载器为空");
            }
            // Empty strings throw just as null does; ImageLocalSkinSuite checks its asset name
            // first and skips loading instead.
            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("皮肤Identifier无效");
            }
            if (string.IsNullOrEmpty(assetName))
            {
                throw new ArgumentNullException("皮肤assetName无效");
            }

            // The callback is not checked here; whether it runs at once or later depends on the
            // loader.
            _skinAssetLoader.Load(identifier, assetName, callback);
        }

        /// <summary>
        /// 根据Identifier加载皮肤资源
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="callback"></param>
        public static void Load(string identifier, Action<List<Sprite>> callback)
        {
            if (_skinAssetLoader == null)
            {
                throw new ArgumentNullException("皮肤资源加载器为空");
            }
            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("皮肤Identifier无效");
            }

            // Same rule as above: with the local loader, the list holds every sprite found in the
            // identifier's folder, or is empty if none is found.
            _skinAssetLoader.Load(identifier, callback);
        }
    }
}
