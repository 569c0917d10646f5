/*
 * Internal contract for objects carrying a settable unsigned ID, so the ID can never be negative.
 */
namespace Assets.Scripts.ActionPool.Helpers
{
    interface ISetID
    {
        uint ID { get; set; }
    }
}
