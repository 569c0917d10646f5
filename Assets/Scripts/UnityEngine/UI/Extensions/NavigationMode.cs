namespace UnityEngine.UI.Extensions
{
    public enum NavigationMode
    {
        /// <summary>
        /// Auto is 0 and the default.
        /// </summary>
        Auto,
        Manual
    }
}
