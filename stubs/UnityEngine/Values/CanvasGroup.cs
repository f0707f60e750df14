// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
namespace UnityEngine
{
    // The alpha that Unity's renderer gives the group's graphics; the stand-in draws nothing, so it is only kept.
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
