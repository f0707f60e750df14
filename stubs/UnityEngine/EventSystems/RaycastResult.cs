// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject _gameObject;

        /// <summary>Position in depth-first drawing order: higher is on top.</summary>
        public int depth;
        public Vector2 screenPosition;

        public GameObject gameObject
        {
            get { return _gameObject; }
            set { _gameObject = value; }
        }
    }
}
