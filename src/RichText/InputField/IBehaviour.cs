/*
 * Declares a lowercase enabled flag, which a Unity Behaviour subclass already provides.
 */
namespace RichText.InputField
{
    public interface IBehaviour
    {
        bool enabled { get; set; }
    }
}
