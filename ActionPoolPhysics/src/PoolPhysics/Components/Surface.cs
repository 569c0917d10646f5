/*
 * Represents a friction area that tells the simulator whether a ball is on it. IsApplicable gives
 * that answer and, when the answer is yes, raises OnCollisionStay as a side effect, so every call
 * that returns true fires the event once.
 */
using PoolPhysics.Balls;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace PoolPhysics.Components
{

    public class Surface : IIdentifiable, IJSONSerializable, ISurface, IOnCollisionStay, IActive
    {
        public uint Id { get; set; }
        public event CollisionStay OnCollisionStay;
        public event ActiveChanged OnActiveChanged;
        public double Friction { get; set; }
        /// <summary>
        /// The constructor does not set this, so it starts false and IsApplicable returns false
        /// until it is set.
        /// </summary>
        public bool IsCollidable { get; set; }
        public IArea area;
        private ActionPoolPhysics.Components.Parts.EffectLayer Protection;
        private bool isActive = true;
        public Surface(IArea area, double friction, ActionPoolPhysics.Components.Parts.EffectLayer Protection)
        {
            this.area = area;
            Friction = friction;
            this.Protection = Protection;
        }

        /// <summary>
        /// The setter notifies OnActiveChanged before storing the value, so handlers still read the
        /// old state.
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

        public bool IsApplicable(Ball ball)
        {
            // Order matters: OnCollisionStay fires only for an unprotected ball on a collidable
            // surface whose centre is inside the area.
            if (!IsCollidable) return false;
            if (Protection.IsBallProtected(ball)) return false;
            Vector2d v = ball.Position;
            if (!area.ContainsPoint(ref v)) return false;
            if (OnCollisionStay != null) OnCollisionStay(ball);
            return true;
        }
        /// <summary>
        /// Writes the area, friction and collidability; the protection layer and Active state are
        /// not written.
        /// </summary>
        public JSON Serialize()
        {
            JSON result = new JSON();
            result["Type"] = JSONSerializer.Serialize("Surface");
            result["Id"] = JSONSerializer.Serialize(Id);
            result["Area"] = area.Serialize();
            result["Friction"] = JSONSerializer.Serialize(Friction);
            result["IsCollidable"] = JSONSerializer.Serialize(IsCollidable);
            return result;
        }

    }
}
