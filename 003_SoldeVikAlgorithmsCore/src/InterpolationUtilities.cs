/*
 * Estimates the height at a 2D point from the plane through a triangle's first three 3D points.
 */
using System;

namespace SoldeVik.Algorithms.Core
{
    public static class InterpolationUtilities
    {
        public static double InterpolateZByTriangle(System.Collections.Generic.IReadOnlyList<Point3D> trianglePoints, Point2D point)
        {
            if (trianglePoints.Count < 3) throw new System.ArgumentException("Not enough points", nameof(trianglePoints));
            var pt0 = trianglePoints[0];
            var pt1 = trianglePoints[1];
            var pt2 = trianglePoints[2];
            var v0 = new Point3D { X = pt1.X - pt0.X, Y = pt1.Y - pt0.Y, Z = pt1.Z - pt0.Z };
            var v1 = new Point3D { X = pt2.X - pt0.X, Y = pt2.Y - pt0.Y, Z = pt2.Z - pt0.Z };
            var n = new Point3D {
                X = v0.Y * v1.Z - v0.Z * v1.Y,
                Y = -v0.X * v1.Z + v0.Z * v1.X,
                Z = v0.X * v1.Y - v0.Y * v1.X
            };
            // Solves the plane equation for Z. For example, (0,0,0), (1,0,1) and (0,1,2) give the
            // normal (-1,-2,1), so (0.5, 0.5) maps to 1.5. When n.Z is zero, the mean height is
            // returned.
            return n.Z == 0.0 ? (pt0.Z + pt1.Z + pt2.Z) / 3 : pt0.Z - (n.X * (point.X - pt0.X) + n.Y * (point.Y - pt0.Y)) / n.Z;
        }
    }
}
