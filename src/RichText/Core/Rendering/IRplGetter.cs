using RichText.Core;

namespace RichText.Core.Rendering
{
    /// <summary>
    /// Rpl getter.
    /// </summary>
    public interface IRplGetter
    {
        /// <summary>
        /// 获得渲染管线
        /// </summary>
        /// <returns>The rpl.</returns>
        /// <param name="mode">Mode.</param>
        IRenderingPipeline GetRpl(TpcMode mode);
    }
}
