/*
 * Gives multi-part geometries a base with part access and a helper that flattens a part made of
 * start/end segments into its vertex sequence.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class GeometryBase : NativeGeometry
    {
        public abstract int PartCount { get; }
        public abstract IReadOnlyList<Part[]> Parts { get; }

        protected IEnumerable<Point> EnumeratePartPoints(Part[] b)
        {
            // A part of n segments yields n + 1 points, while a null or empty part yields none.
            if (b == null || b.Length == 0)
                yield break;
            foreach (var p in b)
                yield return p.Start;
            yield return b[b.Length - 1].End;
        }
    }

    internal abstract class Part
    {
        private Point _first;
        private Point _last;

        public Point Start { get { return _first; } set { _first = value; } }
        public Point End { get { return _last; } set { _last = value; } }
    }
}
