namespace MeldeLor.UI
{
    /// <summary>
    /// Loose is 0, so a default or unset Style means Loose.
    /// </summary>
    public enum Style : int
    {
        /// <summary>
        /// Loose
        /// </summary>
        Loose = 0,

        /// <summary>
        /// Compact
        /// </summary>
        Compact = 1
    }
}
