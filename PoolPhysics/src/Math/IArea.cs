/*
 * A shape with a settable center that tests whether it contains a point and whether it collides
 * with a circle, giving a contact point and normal.
 */
using System;
using PoolPhysics.Math;

namespace PoolPhysics.Math {
    public interface IArea : IJSONSerializable {
        Vector2d Center { get; set; }
        bool ContainsPoint(ref Vector2d point);
        bool CollidesWith(ref Circle circle, out Vector2d collisionPoint, out Vector2d normal);
    }
}
