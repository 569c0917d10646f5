/*
 * Enumerates the kinds of target that a recorded ball hit can name.
 */
namespace PoolPhysics.Components.Balls {
    public enum HitTargetTypes { NONE, BAND, BALL, HOLE, OTHER};
}
