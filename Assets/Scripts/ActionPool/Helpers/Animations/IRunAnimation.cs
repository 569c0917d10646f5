/*
 * Contract for objects exposing a settable IAnimation, so callers can read or replace the
 * animation they run.
 */
using Assets.Scripts.Common.Animations;

namespace Assets.Scripts.ActionPool.Helpers.Animations
{
    public interface IRunAnimation
    {
        IAnimation Animation { get; set; }
    }
}
