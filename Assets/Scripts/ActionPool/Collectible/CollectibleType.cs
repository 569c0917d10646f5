/*
 * Kinds of collectible. NONE is -1, so the default value 0 is AVATAR_FRAME, not NONE.
 */
namespace Assets.Scripts.ActionPool.Collectible
{
    public enum CollectibleType
    {
        NONE = -1,
        AVATAR_FRAME = 0,
        BALL_MATERIAL = 1,
        CUE = 2,
        AVATAR_VIEW = 3
    }
}
