namespace MeldeLor.UI
{
    /// <summary>
    /// 标签页内容容器的LocalSkinSuite：容器是一张Image，按Image的方式设置皮肤
    /// </summary>
    public class ContainerLocalSkinSuite : ImageLocalSkinSuite
    {
        public ContainerLocalSkinSuite()
        {
            // The container shares the tab control's skin identifier with OptionLocalSkinSuite.
            DefaultIdentifier = "Tabs_@1x";
            ImageSkinDefine.AssetName = "标签页_内容_normal";
        }
    }
}
