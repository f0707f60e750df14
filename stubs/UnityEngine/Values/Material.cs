// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
namespace UnityEngine
{
    public class Material : Object
    {
        internal Material()
        {
        }

        public Texture mainTexture { get; set; }
    }
}
