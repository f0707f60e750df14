namespace MeldeLor.UI
{
    /// <summary>
    /// Skins a tab page's content container: its sliced Image gets the tab panel art.
    /// </summary>
    public class ContainerLocalSkinSuite : ImageLocalSkinSuite
    {
        public ContainerLocalSkinSuite()
        {
            DefaultIdentifier = "Tabs_@1x";
            ImageSkinDefine.AssetName = "标签页_面板_内容";
        }
    }
}
