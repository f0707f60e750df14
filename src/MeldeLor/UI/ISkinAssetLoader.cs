/*
 * Declares callback-based sprite loading, either of one named sprite or of a list of sprites, for
 * an identifier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MeldeLor.UI
{
    public interface ISkinAssetLoader
    {
        void Load(string identifier, string assetName, Action<Sprite> callback);
        void Load(string identifier, Action<List<Sprite>> callback);
    }
}
