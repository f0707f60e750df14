namespace RichText.Core.Marker
{
    /// <summary>
    /// Tag marker-ble.
    /// </summary>
    public interface ITagMarkerble
    {
        /// <summary>
        /// The text.
        /// </summary>
        string Text { get; set; }
    }
}
