/*
 * Factory contract that returns an array of message box buttons.
 */
namespace MeldeLor.UI
{
    /// <summary>
    /// Button建造者的接口
    /// </summary>
    public interface IButtonFactory
    {
        IMessageBoxButton[] CreateButtons();
    }
}
