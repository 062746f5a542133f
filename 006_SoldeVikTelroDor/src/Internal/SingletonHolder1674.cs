using System;

namespace SoldeVik.TelroDor.Internal
{
    // Where a line (a segment extended as its type's bits 1 and 2 say) crosses a circle: Left is the count, the points and
    // their ratios along the line are written in order, and Top has the bit of a point where the line only touches.
    internal static class SingletonHolder1674
    {
        public static UIntRect IntersectCircleLine(Vector2D center, double radius, Vector2D a, Vector2D b, int lineType, Vector2D[] points, double[] parameters)
        {
            UIntRect result = default(UIntRect);
            Vector2D d = b - a;
            Vector2D f = a - center;
            double qa = d.LengthSquared();
            if (qa == 0.0)
                return result;
            double qb = 2.0 * (f * d);
            double qc = f.LengthSquared() - radius * radius;
            double discriminant = qb * qb - 4.0 * qa * qc;
            double tolerance = 1e-12 * Math.Max(qb * qb, 1.0);
            if (discriminant < -tolerance)
                return result;
            bool touches = Math.Abs(discriminant) <= tolerance;
            double root = touches ? 0.0 : Math.Sqrt(discriminant);
            foreach (double t in touches ? new[] { -qb / (2.0 * qa) } : new[] { (-qb - root) / (2.0 * qa), (-qb + root) / (2.0 * qa) })
            {
                if ((t < -1e-12 && (lineType & 1) == 0) || (t > 1.0 + 1e-12 && (lineType & 2) == 0))
                    continue;
                points[result.Left] = a + d * t;
                parameters[result.Left] = t;
                if (touches)
                    result.Top |= 1u << (int)result.Left;
                result.Left++;
            }
            return result;
        }
    }
}
