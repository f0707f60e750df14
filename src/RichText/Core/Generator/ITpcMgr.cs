using RichText.Core.Metadata;

namespace RichText.Core.Generator
{
    /// <summary>
    /// Tpc manager.
    /// </summary>
    public interface ITpcMgr
    {
        /// <summary>
        /// Gets the tpc.
        /// </summary>
        /// <returns>The tpc.</returns>
        /// <param name="tpcMode">Tpc mode.</param>
        ITpc GetTpc(TpcMode tpcMode);
    }
}
