/*
 * Declares an internal handler that receives a toggle's on state and its index.
 */
namespace MeldeLor.UI
{
    interface IToggleHandler
    {
        void OnToggleHandler(bool isOn, int index);
    }
}
