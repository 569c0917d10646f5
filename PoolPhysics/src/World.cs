namespace PoolPhysics {
    /// <summary>
    /// Board-wide physics settings, in table units (a standard ball has radius 0.028) and seconds.
    /// Only MSD comes from the layout (its "Friction").
    /// </summary>
    public class World : IJSONSerializable {
        /// <summary>
        /// Sliding friction coefficient of the cloth; a surface's Friction replaces it for the
        /// balls on that surface.
        /// </summary>
        public double MSD = 0.2;
        /// <summary>
        /// Rolling resistance and side-spin friction, as shares of the sliding friction.
        /// </summary>
        public double RollingFriction = 0.15;
        public double SpinFriction = 0.2;
        public double Gravity = 9.81;
        /// <summary>
        /// Scales the bodies' unit-cube inertia (diagonal = mass) to a solid ball of radius
        /// 0.028: I = 2/5 m r².
        /// </summary>
        public double BallInertiaScale = 1 / (0.4 * 0.028 * 0.028);
        public double BallRestitution = 0.95;
        /// <summary>
        /// Speed of the cue tip for a strike of force 1.
        /// </summary>
        public double CueSpeed = 3.5;
        public double TimeStep = 0.001;

        public JSON Serialize() {
            return new JSON { ["Friction"] = JSONSerializer.Serialize(MSD) };
        }
    }
}
