using MeldeLor.UI;

/// <summary>
/// Set-if-changed for serialized backing fields: assigns and returns true only when the value
/// differs. In the global namespace because both MeldeLor.UI and RichText call it without a using.
/// </summary>
public static class SetPropertyUtility
{
    public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
    {
        return PropertyComparer.SetProperty(ref currentValue, newValue);
    }

    public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
    {
        return PropertyComparer.SetProperty(ref currentValue, newValue);
    }
}
