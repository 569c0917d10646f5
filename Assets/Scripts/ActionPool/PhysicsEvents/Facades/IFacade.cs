/*
 * Contract for an object exposing a settable parameterless Action property, so callers can assign
 * or replace the handler.
 */
using System;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Facades
{
    public interface IFacade
    {
        Action OnEventAction { get; set; }
    }
}
