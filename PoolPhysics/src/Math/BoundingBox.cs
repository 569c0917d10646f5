/*
 * Axis-aligned 2D bounding boxes: the two builders scan edge points or a vertex array for extreme
 * coordinates, and the Overlap methods test a point or another box against the result. Both tests
 * are inclusive, so touching a boundary counts as overlap.
 */
using System;

namespace PoolPhysics.Math
{
    struct BoundingBox
    {
        internal Vector2d min;
        internal Vector2d max;

        public bool Overlap(ref Vector2d point)
        {
            // A point lying exactly on an edge, such as x equal to max.x, returns true.
            return !(this.min.x > point.x) && !(this.max.x < point.x) && !(this.min.y > point.y) && !(this.max.y < point.y);
        }

        public bool Overlap(ref BoundingBox bbox)
        {
            // The boxes miss only if one lies wholly past the other on some axis; x ranges 0..2
            // and 2..3 pass, since they share x = 2.
            if (this.min.x > bbox.max.x || bbox.min.x > this.max.x)
            {
                return false;
            }

            if (this.min.y > bbox.max.y || bbox.min.y > this.max.y)
            {
                return false;
            }

            return true;
        }

        public static BoundingBox FromEdges(Edge[] edges)
        {
            // The extremes start inverted so the first point replaces them; with no edges they
            // survive, giving min above max, which both Overlap methods treat as touching nothing
            // finite.
            var minX = double.MaxValue;
            var minY = double.MaxValue;
            var maxX = double.MinValue;
            var maxY = double.MinValue;

            foreach (var edge in edges)
            {
                // Each point of each edge counts, so endpoints shared by adjacent edges are just
                // repeats.
                foreach (var pp in edge.p)
                {
                    if (pp.x < minX)
                    {
                        minX = pp.x;
                    }

                    if (pp.x > maxX)
                    {
                        maxX = pp.x;
                    }

                    if (pp.y < minY)
                    {
                        minY = pp.y;
                    }

                    if (pp.y > maxY)
                    {
                        maxY = pp.y;
                    }
                }
            }

            return new BoundingBox { min = new Vector2d(minX, minY), max = new Vector2d(maxX, maxY) };
        }

        public static BoundingBox FromVertices(Vector2d[] vertices)
        {
            var minX = double.MaxValue;
            var minY = double.MaxValue;
            var maxX = double.MinValue;
            var maxY = double.MinValue;

            foreach (var vv in vertices)
            {
                // Separate ifs let one vertex set both min and max, so a single vertex (3, 4)
                // yields a zero-size box at (3, 4).
                if (vv.x < minX)
                {
                    minX = vv.x;
                }

                if (vv.x > maxX)
                {
                    maxX = vv.x;
                }

                if (vv.y < minY)
                {
                    minY = vv.y;
                }

                if (vv.y > maxY)
                {
                    maxY = vv.y;
                }
            }

            return new BoundingBox { min = new Vector2d(minX, minY), max = new Vector2d(maxX, maxY) };
        }
    }
}
