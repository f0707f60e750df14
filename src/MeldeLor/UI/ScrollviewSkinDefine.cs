namespace MeldeLor.UI
{
    /// <summary>
    /// Asset names for a scroll view; Background goes on the Image of the "Scroll View" root.
    /// </summary>
    public class ScrollviewSkinDefine
    {
        public string Background { get; set; }
    }
}
