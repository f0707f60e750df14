// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
            set { _gameObject = value; }
        }
    }
}
