/*
 * Holds the asset name used for the empty-state icon skin.
 */
namespace MeldeLor.UI
{
    public class NullStatusSkinDefine
    {
        public string Icon = "图标_照片_48px";
    }
}
