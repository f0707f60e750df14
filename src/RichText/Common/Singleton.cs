namespace RichText.Common
{
    /// <summary>
    /// One shared instance of T per process, made on first use.
    /// </summary>
    public static class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance => _instance ?? (_instance = new T());
    }
}
