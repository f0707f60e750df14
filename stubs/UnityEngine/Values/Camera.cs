// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
namespace UnityEngine
{
    // Type only: every camera the project sees is null (screen-space overlay).
    public class Camera : Behaviour
    {
    }
}
