namespace RichText.Core.Config
{
    /// <summary>
    /// A configured font: the name tags use and the path of its builtin font resource.
    /// </summary>
    public class FontItem
    {
        public string Name { get; set; }

        public string Path { get; set; }
    }
}
