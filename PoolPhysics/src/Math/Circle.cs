namespace PoolPhysics.Math {
    public struct Circle : IArea {
        public Vector2d Center { get; set; }
        public double Radius;

        public Circle(Vector2d center, double radius) {
            Center = center;
            Radius = radius;
        }

        public double Diameter { get { return 2 * Radius; } }

        /// <summary>
        /// Circles that only touch do not collide.
        /// </summary>
        public bool CollidesWith(ref Circle circle) {
            double r = Radius + circle.Radius;
            return (circle.Center - Center).sqrMagnitude < r * r;
        }

        /// <summary>
        /// The contact point lies on this circle's rim and the normal points from this centre to
        /// the other one; like Polygon, a circle pushed out to touching (within 1e-9) is free.
        /// </summary>
        public bool CollidesWith(ref Circle circle, out Vector2d collisionPoint, out Vector2d normal) {
            normal = circle.Center - Center;
            double distance = normal.magnitude;
            normal.Normalize();
            collisionPoint = Center + normal * Radius;
            return distance < Radius + circle.Radius - 1e-9;
        }

        public bool ContainsPoint(ref Vector2d point) {
            return (point - Center).sqrMagnitude <= Radius * Radius;
        }

        public JSON Serialize() {
            return new JSON {
                ["Type"] = JSONSerializer.Serialize("Circle"),
                ["Center"] = JSONSerializer.Serialize(Center),
                ["Radius"] = JSONSerializer.Serialize(Radius)
            };
        }
    }
}
