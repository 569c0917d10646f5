namespace Assets.Scripts.Common.Helpers
{
    public interface IBeforSpawner
    {
        /// <summary>
        /// Apply takes no arguments; implementers act on their own state.
        /// </summary>
        void Apply();
    }
}
