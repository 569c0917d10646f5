/*
 * Models a cushion that bounces balls off an area. CollidesWithBall leaves the contact test to the
 * area, which also supplies the contact point and normal. ApplyCollisionEffect then reflects the
 * velocity, pushes the ball back out from the contact point, records a band hit in the ball's hit
 * history and raises OnCollisionStay, in that order.
 */
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;
using PoolPhysics.Physics;
using System;

namespace ActionPoolPhysics.Components
{

    public class Band : PoolPhysics.Components.IIdentifiable,
        IJSONSerializable,
        PoolPhysics.Components.IBallCollidable,
        PoolPhysics.Components.IOnCollisionStay,
        PoolPhysics.Components.IActive
    {

        public uint Id { get; set; }
        public event PoolPhysics.Components.CollisionStay OnCollisionStay;
        public event PoolPhysics.Components.ActiveChanged OnActiveChanged;
        public bool IsCollidable { get; set; }
        public IArea area;
        public double RestitutionCoefficient;
        private bool isActive = true;
        public Band(double RestitutionCoefficient, IArea polygon)
        {
            this.IsCollidable = true;
            this.area = polygon;
            this.RestitutionCoefficient = RestitutionCoefficient;
        }

        /// <summary>
        /// The setter raises OnActiveChanged before storing the value, so handlers that read Active
        /// still see the old value; the event fires even when the value does not change.
        /// </summary>
        public bool Active
        {
            get
            {
                return isActive;
            }
            set
            {
                if (OnActiveChanged != null) OnActiveChanged(value);
                isActive = value;
            }
        }

        public bool CollidesWithBall(Ball ball, out Vector2d cp, out Vector2d normal)
        {

            return area.CollidesWith(ref ball.circle, out cp, out normal);
        }

        public virtual void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep)
        {
            ApplyForces(new Vector3d(collisionPoint.x, collisionPoint.y, 0), ball.body, ref normal);
            CollisionCorrection(ball, collisionPoint);
            ball.ballLogic.hitHistory.Add(new PoolPhysics.Components.Balls.BallHistoryHit(HitTargetTypes.BAND, 0, simulationStep));
            if (OnCollisionStay != null) OnCollisionStay(ball);
        }
        /// <summary>
        /// Mirrors the planar velocity about the normal with v - 2(v·n)n and scales it by
        /// RestitutionCoefficient; this is a true mirror only for a unit normal. For v = (2, 0), n
        /// = (-1, 0) and a coefficient of 0.8, v·n = -2 and the new velocity is (-1.6, 0). The
        /// stored velocity's z component becomes 0.
        /// </summary>
        private void ApplyForces(Vector3d collisionPoint, RigidBody body, ref Vector2d normal)
        {
            Vector3d normal3d = new Vector3d(normal.x, normal.y, 0);

            Vector3d velocity3d = new Vector3d(body.pd.vel.x, body.pd.vel.y, 0);
            Vector3d velocityReflected =
                velocity3d - 2 * velocity3d.Dot(ref normal3d) * normal3d;
            body.pd.vel = velocityReflected * RestitutionCoefficient;
        }
        /// <summary>
        /// If the ball centre lies closer than one radius to the contact point, the ball moves away
        /// from that point by the overlap; with a radius of 0.03 and a distance of 0.02 it moves
        /// 0.01 along the centre direction.
        /// </summary>
        private void CollisionCorrection(Ball ball, Vector2d collisionPoint)
        {
            Vector2d toCenter = ball.circle.Center - collisionPoint;
            double dist = toCenter.magnitude;
            if (dist < ball.circle.Radius)
            {
                toCenter.Normalize();
                toCenter *= Math.Abs(dist - ball.circle.Radius);
                ball.Position = new Vector2d(ball.body.pd.pos.x, ball.body.pd.pos.y) + toCenter;
            }
        }

        public virtual JSON Serialize()
        {
            JSON result = new JSON();
            result["Type"] = JSONSerializer.Serialize("Band");
            result["Id"] = JSONSerializer.Serialize(Id);
            result["Area"] = area.Serialize();
            result["RestitutionCoefficient"] = JSONSerializer.Serialize(RestitutionCoefficient);
            result["IsCollidable"] = JSONSerializer.Serialize(IsCollidable);
            return result;
        }
    }
}
