namespace Assets.Scripts.Common.Helpers
{
    public interface IPoolableBehaviour
    {
        /// <summary>
        /// Pooled objects are reused, so state must be reset in these hooks rather than at
        /// creation.
        /// </summary>
        void StartAfterPool();

        void OnReturnToPool();
    }
}
