/*
 * Declares a volume control style displayed through Show.
 */
namespace MeldeLor.UI.Volume.Style
{
    public interface IVolumeStyle
    {
        void Show();
    }
}
