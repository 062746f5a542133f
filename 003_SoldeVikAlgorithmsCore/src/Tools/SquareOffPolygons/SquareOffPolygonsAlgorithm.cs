/*
 * Squares off polygon outlines so that corners become right or straight angles. For each part,
 * Process removes near-duplicate vertices and measures turning angles. GetFixedAngles snaps those
 * angles, and RemovePoints drops spikes, repeating until no spike is left. GetNewDirections then
 * rebuilds the edge headings from the snapped angles, and the vertex shifts come from a cyclic
 * tridiagonal system that is built, solved with a corner correction, and applied in
 * GetNewFinalApproximation. Initialize must run before Process, and a direction list shared across
 * parts lets later parts align to the first part's corners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Tools.Utilities;

namespace SoldeVik.Algorithms.Core.Tools.SquareOffPolygons
{
    public sealed class SquareOffPolygonsAlgorithm
    {
        private SquareOffPolygonsParameters _parameters;
        private readonly CancellationDelegate _progressor;
        /// <summary>
        /// When the angle at a part's start vertex lies within this tolerance of π or of 0, Process
        /// rotates the ring to a new start.
        /// </summary>
        private readonly double MaxPiDelta = 0.00001;
        private readonly double Half_PI = Math.PI / 2.0;
        private readonly double OneAndHalf_PI = 3.0 * Math.PI / 2.0;
        private readonly double Two_PI = Math.PI * 2.0;
        public SquareOffPolygonsAlgorithm(CancellationDelegate progressor = null)
        {
            _progressor = progressor;
        }

        public void Initialize(SquareOffPolygonsParameters parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Returns a new polygon with one output part per input part. It returns null if the
        /// progressor cancels or if any part has fewer than four points after cleanup, that is
        /// three distinct vertices plus the closing point. A part whose angles cannot be snapped is
        /// copied cleaned but otherwise unchanged.
        /// </summary>
        public Polygon Process(Polygon inputPolygon)
        {
            // This list is shared across parts: the first part of a multipart polygon fills it
            // with right-angle headings, and later parts snap toward them.
            var newDirs = new List<double>();
            var result = new Polygon();
            var partCount = inputPolygon.PartCount;

            for (var i = 0; i < partCount; i++)
            {
                // The check runs once per part, always with 0 percent; a false answer abandons the
                // whole polygon.
                if (!CancellationCheck(0))
                    return null;
                var part = inputPolygon.PartPoints[i];

                var points = PreparePoints(part);
                var pointsCount = points.Count;
                // The first part uses +1 and every later part uses −1, which flips the sign of
                // each turn in the angle and heading formulas.
                var sign = i == 0 ? 1 : -1;

                double[] fixedAngles, directions;
                Point[] preciseApproximation;
                int n;

                // Measuring and snapping repeat until RemovePoints removes nothing, because each
                // removal changes the neighbouring angles.
                while (true)
                {
                    if (pointsCount < 4)
                        return null;

                    var edgeAngles = new double[pointsCount-1];
                    directions = new double[pointsCount-1];
                    var edgeDirection = new Vector2D(points[1].X - points[0].X, points[1].Y - points[0].Y);
                    // directions[k] is the heading, in [0, 2π), of edge k from point k to point
                    // k+1; the ring is closed, so there is one edge per point after the first.
                    for (var j = 1; j < pointsCount - 1; j++)
                    {
                        directions[j - 1] = GetAngle(edgeDirection.X, edgeDirection.Y);

                        edgeDirection = new Vector2D(points[j + 1].X - points[j].X, points[j + 1].Y - points[j].Y);
                    }
                    directions[pointsCount - 2] = GetAngle(edgeDirection.X, edgeDirection.Y);

                    for (var j = 0; j < pointsCount - 2; j++)
                    {
                        // edgeAngles[j] is the angle at point j+1 between edge j and edge j+1.
                        // With sign +1, headings 0 then π/2 (a left turn) give π − (0 − π/2) =
                        // 3π/2. Headings 0 then 3π/2 give 5π/2, which normalizes to π/2. A full
                        // reversal gives 0.
                        edgeAngles[j] = (Math.PI - (directions[j] - directions[j + 1]) * sign);
                    }
                    // The last angle wraps from the final edge back to the first, so it sits at
                    // the start/closing point.
                    edgeAngles[pointsCount - 2] = (Math.PI - (directions[pointsCount-2] - directions[0]) * sign);

                    NormalizeAngles(edgeAngles);

                    fixedAngles = GetFixedAngles(edgeAngles);
                    // The loop stops when nothing snaps or no spike was removed; otherwise the
                    // angles are recomputed from the shortened list.
                    if (fixedAngles == null || RemovePoints(points, fixedAngles) == 0)
                        break;

                    pointsCount = points.Count;
                }

                preciseApproximation = points.ToArray();
                if (fixedAngles == null)
                    result.AddPart(points.ToArray());
                else
                {
                    // Rotates angles, headings and points together, keeping them aligned, until
                    // the angle at the start vertex is neither straight nor a spike. The rebuild
                    // then begins at a real corner. After each rotation the closing point is
                    // rewritten to equal the new first point.
                    while (Math.Abs(fixedAngles[fixedAngles.Length - 1] - Math.PI) < MaxPiDelta || Math.Abs(fixedAngles[fixedAngles.Length - 1]) < MaxPiDelta)
                    {
                        fixedAngles.Rotate();
                        directions.Rotate();
                        preciseApproximation.Rotate();
                        preciseApproximation[pointsCount - 1] = preciseApproximation[0];
                    }

                    // n is 0 for a single-part polygon, 1 for the first of several parts (which
                    // records base headings), and −1 for later parts (which align to them).
                    n = sign;
                    if (sign > 0 && i + 1 >= partCount)
                        n = 0;

                    var newDirections = GetNewDirections(directions, fixedAngles, preciseApproximation.ToList(), n, newDirs);

                    var a = new double[newDirections.Length];
                    var b = new double[newDirections.Length];
                    var c = new double[newDirections.Length];
                    var x = new double[newDirections.Length];
                    var y = new double[newDirections.Length];

                    // Unit vectors of the new headings, padded with R[0] and R[1] so that index
                    // i+2 wraps around the ring.
                    var R = new Vector2D[newDirections.Length + 2];
                    for (var j = 0; j < newDirections.Length; j++)
                    {
                        R[j] = new Vector2D(Math.Cos(newDirections[j]), Math.Sin(newDirections[j]));
                    }
                    R[newDirections.Length] = R[0];
                    R[newDirections.Length + 1] = R[1];

                    // The plain tridiagonal solve ignores the wrap-around corner terms, and
                    // SolveAdditionalSystems then corrects for them.
                    BuildNewTridiagonalMatrix(c, a, b, x, preciseApproximation, R);
                    TridiagonalMatrixSolve(c, a, b, x, y);
                    SolveAdditionalSystems(c, a, b, y);

                    var pointResult = GetNewFinalApproximation(preciseApproximation, R, y);
                    result.AddPart(pointResult);
                }

            }

            return result;
        }

        /// <summary>
        /// True means continue: either no progressor is set or it returned true.
        /// </summary>
        private bool CancellationCheck(int percents)
        {
            return _progressor == null || _progressor(percents);
        }

        /// <summary>
        /// Heading of (x, y) in [0, 2π). Examples: (−1, −1) gives atan(1) + π = 5π/4; (1, −1) gives
        /// −π/4 + 2π = 7π/4; the zero vector gives 0.
        /// </summary>
        private double GetAngle(double x, double y)
        {
            var val = Math.Atan(y / x);
            if (x > 0 && y >= 0)
                return val;
            if (x > 0 && y < 0)
                return val + Two_PI;
            if (x < 0)
                return val + Math.PI;
            if (x == 0 && y > 0)
                return Half_PI;
            if (x == 0 && y < 0)
                return Two_PI - Half_PI;
            return 0;
        }

        /// <summary>
        /// Removes the point at each spike, that is, each entry holding the 0.000001 marker.
        /// fixedAngles[i] belongs to point i+1, and count shifts later indexes back for points
        /// already removed. A spike at the first or closing point drops the first point and resets
        /// the closing point to the new first. Returns the number of points removed; 0 ends
        /// Process's loop.
        /// </summary>
        private int RemovePoints(List<Point> points, double[] fixedAngles)
        {
            var indexesWithErrors = new List<int>();
            for (var i = 0; i < fixedAngles.Length; i++)
            {
                if (fixedAngles[i] == 0.000001)
                    indexesWithErrors.Add(i + 1);
            }

            var count = 0;
            for (var i = 0; i < indexesWithErrors.Count; i++)
            {
                var value = indexesWithErrors[i] - count;
                if (value == 0 || value == points.Count - 1)
                {
                    points.RemoveAt(0);
                    points[points.Count - 1] = points[0];
                }
                else
                    points.RemoveAt(value);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Keeps the first point, then each point at least 0.01 × XYTolerance from the last kept
        /// point. With XYTolerance 1, points at 0, 0.004, 0.008 and 0.012 keep only 0 and 0.012.
        /// </summary>
        private List<Point> PreparePoints(Point[] points)
        {
            var result = new List<Point>();
            var x0 = points[0].X;
            var y0 = points[0].Y;
            result.Add(new Point(x0, y0));
            var minDistance = 0.01 * _parameters.XYTolerance;
            for (int i = 1, count = points.Length; i < count; i++)
            {
                var x1 = points[i].X;
                var y1 = points[i].Y;
                var direction = new Vector2D(x1 - x0, y1 - y0);
                if (direction.Norm() >= minDistance)
                {
                    result.Add(new Point(x1, y1));
                    x0 = x1;
                    y0 = y1;
                }
            }
            return result;
        }


        /// <summary>
        /// Completes the cyclic solve. On entry, x solves the system without the corner terms c[0]
        /// and b[n]. X1 and Y1 solve the same matrix for right-hand sides −b[n] at the end and
        /// −c[0] at the start. alpha and beta are the true wrapped values x[0] and x[n], found by
        /// Cramer's rule from the 2×2 system. Adding alpha·X1 + beta·Y1 makes x satisfy the wrapped
        /// rows too.
        /// </summary>
        private void SolveAdditionalSystems(double[] c, double[] a, double[] b, double[] x)
        {
            var n = a.Length - 1;
            var F = new double[a.Length];
            F[n] = -b[n];
            var X1 = new double[a.Length];
            TridiagonalMatrixSolve(c, a, b, F, X1);

            F[0] = -c[0];
            // F is reused, so its earlier end entry must be cleared.
            F[n] = 0.0;
            var Y1 = new double[a.Length];
            TridiagonalMatrixSolve(c, a, b, F, Y1);

            var det = (1.0 - Y1[n]) * (1.0 - X1[0]) - Y1[0] * X1[n];

            var alpha = (x[0] * (1.0 - Y1[n]) + x[n] * Y1[0]) / det;
            var beta = (x[n] * (1.0 - X1[0]) + x[0] * X1[n]) / det;

            for (var i = 0; i < a.Length; i++)
                x[i] += alpha * X1[i] + beta * Y1[i];
        }

        /// <summary>
        /// One step of 2π is enough here: the inputs are π minus a difference of two headings in
        /// [0, 2π), so they lie in (−π, 3π).
        /// </summary>
        private void NormalizeAngles(double[] angles)
        {
            for (var i = 0; i < angles.Length; i++)
            {
                if (angles[i] < 0.0)
                    angles[i] += Two_PI;
                else
                    if (angles[i] >= Two_PI)
                    angles[i] -= Two_PI;
            }
        }

        /// <summary>
        /// Fills a cyclic tridiagonal system whose diagonal is 2. b[i] is the cross product of the
        /// normal of R[i+1] with R[i+2], which equals minus their dot product: 0 at a right angle,
        /// −1 where the headings match. c[i] repeats b[i−1], so the matrix is symmetric, and c[0] =
        /// b[n] is the wrap-around corner. f[k] is the cross product of old edge k+1 with new
        /// heading k+1, taken cyclically.
        /// </summary>
        private void BuildNewTridiagonalMatrix(double[] c, double[] a, double[] b, double[] f,
            Point[] points, Vector2D[] R)
        {
            var n = a.Length - 1;

            var p = new Vector2D(0.0, 0.0);

            var N = new Vector2D(-R[1].Y, R[1].X);
            var temp = N * R[2];

            a[0] = 2.0;
            b[0] = temp;

            for (var i = 1; i <= n; i++)
            {
                p.X = points[i + 1].X - points[i].X;
                p.Y = points[i + 1].Y - points[i].Y;
                f[i - 1] = p * R[i];

                c[i] = b[i - 1];
                N.CreateNormal(R[i + 1]);
                temp = N * R[i + 2];

                a[i] = 2.0;
                b[i] = temp;
            }
            p.X = points[1].X - points[0].X;
            p.Y = points[1].Y - points[0].Y;
            f[n] = p * R[n + 1];
            c[0] = b[n];
        }

        /// <summary>
        /// For vertex i+1, u combines x[i−1] (x[n] when i is 0) with x[i] times the cross product
        /// of N and R[i+1]. d is x[i] times the cross product of R[i] and R[i+1]. The vertex moves
        /// by N·u + R[i]·d. The closing point is copied from the last result, so the ring stays
        /// closed.
        /// </summary>
        private Point[] GetNewFinalApproximation(Point[] points, Vector2D[] R, double[] x)
        {
            var result = new Point[x.Length + 1];
            var n = x.Length - 1;
            var u = x[n];
            var N = new Vector2D(0.0, 0.0);

            for (var i = 0; i <= n; i++)
            {
                N.CreateNormal(R[i]);
                u += N * R[i + 1] * x[i];
                var d = x[i] * (R[i] * R[i + 1]);

                var v = N * u + R[i] * d;
                result[i + 1] = new Point(points[i + 1].X + v.X, points[i + 1].Y + v.Y);

                u = x[i];
            }

            result[0] = result[x.Length];
            return result;
        }

        /// <summary>
        /// Thomas sweep for c[i]·x[i−1] + a[i]·x[i] + b[i]·x[i+1] = f[i]. The forward pass keeps
        /// x[i] = d[i]·x[i+1] + e[i], and the back pass substitutes from the end. c[0] and b[n−1]
        /// are never read.
        /// </summary>
        private void TridiagonalMatrixSolve(double[] c, double[] a, double[] b, double[] f, double[] x)
        {
            var n = x.Length;

            var d = new double[n];
            var e = new double[n];
            d[0] = -b[0] / a[0];
            e[0] = f[0] / a[0];

            for (var i = 1; i < n; i++)
            {
                var v = 1.0 / (a[i] + d[i - 1] * c[i]);
                d[i] = -b[i] * v;
                e[i] = (f[i] - e[i - 1] * c[i]) * v;
            }

            x[n - 1] = e[n - 1];

            for (var i = n - 1; i > 0; i--)
            {
                x[i - 1] = d[i - 1] * x[i] + e[i - 1];
            }
        }

        /// <summary>
        /// Rebuilds headings from the snapped angles: each heading is the previous one minus π plus
        /// the snapped angle times the sign. The whole set is then turned by the mean of old minus
        /// new heading, wrapped into [−π, π] and weighted by squared edge length. Example: three
        /// edges with squared lengths 1, 9 and 1 and offsets 0, 0.02 and −0.1 give (0.18 − 0.1)/11
        /// ≈ 0.007.
        /// </summary>
        private double[] GetNewDirections(double[] origDir, double[] fixedAngles, List<Point> points, int origSign, List<double> baseDirections)
        {
            int sign;
            if (origSign < 0)
            {
                sign = -1;
            }
            else
            {
                sign = 1;
                // Only a first or single part resets the shared list.
                baseDirections.Clear();
            }

            var newDir = new List<double>(origDir.Length);
            newDir.Add(origDir[0]);
            var newAngle = newDir[0];

            var dx = points[1].X - points[0].X;
            var dy = points[1].Y - points[0].Y;
            var length = dx * dx + dy * dy;

            var sum1 = length;
            var sum2 = 0.0;

            for (var i = 1; i < origDir.Length; i++)
            {
                newAngle -= Math.PI;
                newAngle += fixedAngles[i - 1] * sign;
                if (newAngle < 0.0)
                    newAngle += Two_PI;
                else
                    if (newAngle >= Two_PI)
                    newAngle -= Two_PI;
                newDir.Add(newAngle);

                var y = origDir[i] - newAngle;
                if (y > Math.PI)
                    y -= Two_PI;
                else
                    if (y < -Math.PI)
                    y += Two_PI;

                dx = points[i + 1].X - points[i].X;
                dy = points[i + 1].Y - points[i].Y;
                length = dx * dx + dy * dy;

                sum1 += length;
                sum2 += y * length;
            }

            var newV = sum2 / sum1;

            for (var i = 0; i < newDir.Count; i++)
            {
                newDir[i] += newV;
            }

            // For the first of several parts, records the heading of each edge that ends at a
            // right-angle corner, reduced into [0, π/2), sorted for the binary search later parts
            // use.
            if (origSign > 0)
            {
                for (var i = 0; i < newDir.Count; i++)
                {
                    var val = fixedAngles[i];
                    if (val == Half_PI || val == OneAndHalf_PI)
                    {
                        var angle = newDir[i];

                        while (angle >= Half_PI)
                            angle -= Half_PI;

                        while (angle < 0)
                            angle += Half_PI;

                        baseDirections.Add(angle);
                    }
                }
                baseDirections.Sort();
                return newDir.ToArray();
            }

            var n = baseDirections.Count;

            if (origSign == 0 || n == 0)
                return newDir.ToArray();

            var nMinDist = 1000000.0;
            var nAdd = 0;

            // For each right-angle heading reduced into [0, π/2), finds the recorded base heading
            // on either side, wrapping across the π/2 period, and keeps the smallest gap with its
            // direction. An exact match ends the search with no shift. Example: bases {0.1, 1.4}
            // and angle 1.45 give Eps1 = 0.05 and Eps2 = 0.1 − 1.45 + π/2 ≈ 0.22, so the shift is
            // −0.05.
            for (var i = 0; i < newDir.Count; i++)
            {
                var val = fixedAngles[i];
                if (val == Half_PI || val == OneAndHalf_PI)
                {
                    var angle = newDir[i];

                    while (angle >= Half_PI)
                        angle -= Half_PI;

                    while (angle < 0)
                        angle += Half_PI;

                    var index = baseDirections.BinarySearch(angle);
                    if (index >= 0)
                    {
                        nAdd = 0;
                        break;
                    }

                    index = ~index;
                    double Eps1, Eps2;

                    if (index >= 1)
                        Eps1 = angle - baseDirections[index - 1];
                    else
                        Eps1 = angle - baseDirections[n - 1] + Half_PI;

                    if (index < n)
                        Eps2 = baseDirections[index] - angle;
                    else
                        Eps2 = baseDirections[0] - angle + Half_PI;

                    if (Eps2 < Eps1)
                    {
                        if (nMinDist > Eps2)
                        {
                            nMinDist = Eps2;
                            nAdd = 1;
                        }
                    }
                    else
                        if (nMinDist > Eps1)
                    {
                        nMinDist = Eps1;
                        nAdd = -1;
                    }
                }
            }

            // The shift is applied only when the smallest gap is within MaxDelta.
            if (nAdd != 0 && nMinDist <= _parameters.MaxDelta)
            {
                nMinDist = nAdd * nMinDist;
                for (var i = 0; i < newDir.Count; i++)
                {
                    newDir[i] += nMinDist;
                }
            }

            return newDir.ToArray();
        }

        /// <summary>
        /// Snaps turning angles. An exact 0 (a spike) gets the 0.000001 marker, and angles within
        /// MaxDelta of π/2 or 3π/2 snap there. Sum collects each snapped angle's deviation. Returns
        /// null when nothing snaps, or when everything snaps but the deviations do not cancel.
        /// </summary>
        private double[] GetFixedAngles(double[] angles)
        {
            double Sum = 0.0;
            var n = 0;
            var fixedAngles = new double[angles.Length];
            var delta = _parameters.MaxDelta;

            for (var i = 0; i < angles.Length; i++)
            {
                fixedAngles[i] = 0.0;
                if (angles[i] == 0.0)
                {
                    fixedAngles[i] = 0.000001;
                    Sum -= 0.000001;
                    n++;
                }
                else
                {
                    var value = angles[i] - Half_PI;
                    if (Math.Abs(value) <= delta)
                    {
                        fixedAngles[i] = Half_PI;
                        Sum += value;
                        n++;
                    }
                    else
                    {
                        value = angles[i] - OneAndHalf_PI;
                        if (Math.Abs(value) <= delta)
                        {
                            fixedAngles[i] = OneAndHalf_PI;
                            Sum += value;
                            n++;
                        }
                        else
                        {
                            // A run of near-straight angles snaps to π only while its summed
                            // deviation stays within MaxDelta; either way, scanning resumes at
                            // index j.
                            value = angles[i] - Math.PI;
                            if (Math.Abs(value) <= delta)
                            {
                                var flag = true;
                                var tempSum = value;
                                int j;
                                for (j = i + 1; j < angles.Length; j++)
                                {
                                    value = angles[j] - Math.PI;
                                    if (Math.Abs(value) > delta)
                                        break;
                                    tempSum += value;
                                    if (Math.Abs(tempSum) > delta)
                                    {
                                        flag = false;
                                        break;
                                    }
                                }
                                if (flag)
                                {
                                    while (i < j)
                                    {
                                        fixedAngles[i] = Math.PI;
                                        n++;
                                        i++;
                                    }
                                    Sum += tempSum;
                                }
                                i = j - 1;
                            }
                        }
                    }
                }
            }

            if (n == 0)
                return null;

            var counter = 0;
            double average = 0;
            // Spreads Sum evenly over the unsnapped angles, so the total angle, and with it ring
            // closure, is kept. It repeats while new angles get fixed. Example: deviations +0.02,
            // −0.01 and +0.03 on three right angles give Sum 0.04, and a single free angle gets
            // +0.04. A free angle that the shift would push across π snaps to π, and one pushed
            // outside [0, 2π] keeps its original value.
            while (counter != n)
            {
                counter = n;
                if (n == fixedAngles.Length)
                {
                    if (Math.Abs(Sum) > 0.000000001)
                        return null;
                }
                else
                {
                    average = Sum / (angles.Length - n);
                    for (var i = 0; i < angles.Length; i++)
                    {
                        if (fixedAngles[i] == 0.0)
                        {
                            var value = angles[i] + average;
                            if (angles[i] <= Math.PI && value > Math.PI)
                            {
                                fixedAngles[i] = Math.PI;
                                var value2 = angles[i] - Math.PI;
                                Sum += value2;
                                n++;
                            }
                            else
                                if (angles[i] >= Math.PI && value < Math.PI)
                            {
                                fixedAngles[i] = Math.PI;
                                var value2 = angles[i] - Math.PI;
                                Sum += value2;
                                n++;
                            }
                            else
                                if (value > Two_PI)
                            {
                                fixedAngles[i] = angles[i];
                                n++;
                            }
                            else
                                    if (value < 0.0)
                            {
                                fixedAngles[i] = angles[i];
                                n++;
                            }
                        }
                    }
                }
            }

            // Remaining free angles take the last average; in the example above, 2.0 becomes 2.04.
            for (var i = 0; i < angles.Length; i++)
            {
                if (fixedAngles[i] == 0.0)
                    fixedAngles[i] = angles[i] + average;
            }

            return fixedAngles;
        }
    }
}
