// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] BuiltinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < BuiltinLayers.Length; i++)
            {
                if (BuiltinLayers[i] != null && BuiltinLayers[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
