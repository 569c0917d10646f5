namespace PoolPhysics.Math {
    /// <summary>
    /// Closed polygon whose points are offsets from Center, so moving the centre moves the shape.
    /// </summary>
    public class Polygon : IArea {
        private Vector2d center;
        private Vector2d[] points;
        private Edge[] edges;
        private BoundingBox bbox;

        public Polygon(Vector2d center, Vector2d[] points) {
            this.points = points;
            Center = center;
        }

        public Vector2d Center {
            get { return center; }
            set {
                center = value;
                edges = new Edge[points.Length];
                for (int i = 0; i < points.Length; i++)
                    edges[i] = new Edge(center + points[i], center + points[(i + 1) % points.Length]);
                bbox = BoundingBox.FromEdges(edges);
            }
        }

        /// <summary>
        /// Even-odd rule; points on an edge may fall on either side.
        /// </summary>
        public bool ContainsPoint(ref Vector2d point) {
            if (!bbox.Overlap(ref point)) return false;
            bool inside = false;
            foreach (var e in edges) {
                Vector2d a = e.p[0], b = e.p[1];
                if ((a.y > point.y) != (b.y > point.y) && point.x < a.x + (point.y - a.y) * (b.x - a.x) / (b.y - a.y))
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// Contact is the nearest boundary point when it lies closer than the radius (by more than
        /// 1e-9, so a circle pushed out to touching is free), or when the centre is inside; the
        /// normal points out of the polygon.
        /// </summary>
        public bool CollidesWith(ref Circle circle, out Vector2d collisionPoint, out Vector2d normal) {
            Vector2d c = circle.Center, r = new Vector2d(circle.Radius, circle.Radius);
            var box = BoundingBox.FromVertices(new[] { c - r, c + r });
            collisionPoint = Vector2d.zero;
            normal = Vector2d.zero;
            if (!bbox.Overlap(ref box)) return false;
            double best = double.MaxValue;
            foreach (var e in edges) {
                Vector2d q = e.ClosestPoint(ref c);
                double d = (c - q).sqrMagnitude;
                if (d < best) { best = d; collisionPoint = q; }
            }
            double limit = circle.Radius - 1e-9;
            bool inside = ContainsPoint(ref c);
            if (best >= limit * limit && !inside) return false;
            normal = inside ? collisionPoint - c : c - collisionPoint;
            normal.Normalize();
            return true;
        }

        public JSON Serialize() {
            var list = new JSON(JSON.Type.ARRAY);
            foreach (var p in points) list.Add(JSONSerializer.Serialize(p));
            return new JSON {
                ["Type"] = JSONSerializer.Serialize("Polygon"),
                ["Center"] = JSONSerializer.Serialize(center),
                ["Points"] = list
            };
        }
    }
}
