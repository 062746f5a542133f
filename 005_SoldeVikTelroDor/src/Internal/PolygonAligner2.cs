/*
 * Straightens the rings of a polygon so that corners near a right angle, a three-quarter turn or a
 * straight line become exact, spreading the removed deviation over the other corners. Align thins
 * each part's points, measures vertex angles from segment directions, snaps them in GetFixedAngles
 * and repeats after GetZeroIndex drops zero-angle spikes. It then rebuilds segment directions from
 * the snapped angles in GetNewDirections and solves a cyclic tridiagonal system (SpFixer,
 * LeftRight, LeftRightLes) for per-segment offsets, which GetPoints applies to the vertices. The
 * first part of a multi-part polygon records its right-angle directions, and later parts are
 * rotated toward them. SetSettings supplies the distance scale and angular tolerance these steps
 * read.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Only _settings changes after construction; Align keeps all per-call state, including the
    /// reference direction list, in locals.
    /// </summary>
    internal sealed class PolygonAligner2
    {
        /// <summary>
        /// X sets the minimum spacing of kept points (one hundredth of X). Y is the angular
        /// tolerance in radians, used to snap vertex angles and to rotate later parts toward the
        /// first part's directions.
        /// </summary>
        private Point2D2 _settings;
        private readonly ProgressCallbackOptional _progressCallback;
        /// <summary>
        /// Used only in Align, to decide whether the closing vertex's fixed angle counts as
        /// straight or zero.
        /// </summary>
        private readonly double _tolerance = 1.0e-5;
        private readonly double _halfPi = Math.PI / 2.0;
        private readonly double _threeHalfPi = Math.PI * 1.5;
        private readonly double _twoPi = Math.PI * 2.0;

        public PolygonAligner2(ProgressCallbackOptional progressCallback = null)
        {
            _progressCallback = progressCallback;
        }

        public void SetSettings(Point2D2 settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Returns null if the progress callback cancels or if any part shrinks below four points,
        /// discarding the parts already done. A part whose angles cannot be snapped is added after
        /// thinning but is otherwise unchanged.
        /// </summary>
        public Polyline2 Align(Polyline2 polygon)
        {
            // Filled by the first part of a multi-part polygon and read by every later part, so
            // the parts must be processed in order.
            var referenceDirections = new List<double>();
            var result = new Polyline2();
            var partCount = polygon.PartCount;
            for (var part = 0; part < partCount; part++)
            {
                if (!ReportProgress(0))
                    return null;
                var points = polygon.PointParts[part];
                var subParts = GetSubParts(points);
                var count = subParts.Count;
                // Later parts measure turning with the opposite sign. For example, segment angles
                // 0 then π/2 give a vertex angle of 3π/2 for the first part and π/2 for the
                // others.
                var orientation = part == 0 ? 1 : -1;
                double[] segmentAngles = null;
                double[] fixedAngles = null;
                // Repeats the angle measurement after GetZeroIndex deletes spike points, because
                // each deletion changes the neighbouring segments and their angles.
                while (true)
                {
                    // The code treats the last entry as a repeat of the first, so four entries are
                    // the smallest ring with three corners.
                    if (count < 4)
                    {
                        return null;
                    }

                    var vertexAngles = new double[count - 1];
                    segmentAngles = new double[count - 1];
                    // Segment j runs from point j to point j + 1; the final vector is kept for the
                    // closing segment after the loop.
                    var vector = new Vector2D2(subParts[1].X - subParts[0].X, subParts[1].Y - subParts[0].Y);
                    for (var j = 1; j < count - 1; j++)
                    {
                        segmentAngles[j - 1] = GetAngle(vector.X, vector.Y);
                        vector = new Vector2D2(subParts[j + 1].X - subParts[j].X, subParts[j + 1].Y - subParts[j].Y);
                    }

                    segmentAngles[count - 2] = GetAngle(vector.X, vector.Y);
                    for (var j = 0; j < count - 2; j++)
                    {
                        // Vertex angle j sits at point j + 1, between segments j and j + 1. FixMin
                        // later brings results such as -π/2 back into [0, 2π).
                        vertexAngles[j] = Math.PI - (segmentAngles[j] - segmentAngles[j + 1]) * orientation;
                    }

                    // The closing vertex pairs the last segment with the first, treating the ring
                    // as closed.
                    vertexAngles[count - 2] = Math.PI - (segmentAngles[count - 2] - segmentAngles[0]) * orientation;
                    FixMin(vertexAngles);
                    fixedAngles = GetFixedAngles(vertexAngles);
                    if (fixedAngles == null)
                    {
                        break;
                    }

                    // Returns how many zero-angle points were removed. A result of zero means the
                    // angles already match the current points.
                    if (GetZeroIndex(subParts, fixedAngles) == 0)
                    {
                        break;
                    }

                    count = subParts.Count;
                }

                var ring = subParts.ToArray();
                if (fixedAngles == null)
                {
                    result.SetPoints(subParts.ToArray());
                    continue;
                }

                // Rotates angles, segment directions and points together until the closing vertex
                // is neither straight nor zero, so the ring starts and ends at a real corner.
                while (Math.Abs(fixedAngles[fixedAngles.Length - 1] - Math.PI) < _tolerance ||
                       Math.Abs(fixedAngles[fixedAngles.Length - 1]) < _tolerance)
                {
                    ArrayRotation.RotateLeft(fixedAngles);
                    ArrayRotation.RotateLeft(segmentAngles);
                    ArrayRotation.RotateLeft(ring);
                    // After each rotation, the last slot is overwritten with the first point so
                    // the ring stays closed.
                    ring[count - 1] = ring[0];
                }

                // Mode 1 (first part of several) records right-angle directions, and mode -1
                // (later parts) snaps to them. Mode 0 (a single-part polygon) does neither.
                var mode = orientation;
                if (orientation > 0 && part + 1 >= partCount)
                {
                    mode = 0;
                }

                var directions = GetNewDirections(segmentAngles, fixedAngles, new List<MapPoint2>(ring), mode, referenceDirections);
                var diagonal = new double[directions.Length];
                var upper = new double[directions.Length];
                var lower = new double[directions.Length];
                var rightSide = new double[directions.Length];
                var offsets = new double[directions.Length];
                // The two wrap-around copies let SpFixer and GetPoints read tangents[i + 1] and
                // tangents[i + 2] without modular indexing.
                var tangents = new Vector2D2[directions.Length + 2];
                for (var j = 0; j < directions.Length; j++)
                {
                    tangents[j] = new Vector2D2(Math.Cos(directions[j]), Math.Sin(directions[j]));
                }

                tangents[directions.Length] = tangents[0];
                tangents[directions.Length + 1] = tangents[1];
                // Builds a cyclic tridiagonal system with 2 on the diagonal. LeftRight solves it
                // without the two corner terms, and LeftRightLes then corrects the solution for
                // them, leaving one offset per segment.
                SpFixer(lower, diagonal, upper, rightSide, ring, tangents);
                LeftRight(lower, diagonal, upper, rightSide, offsets);
                LeftRightLes(lower, diagonal, upper, offsets);
                // Returns count points, with the first equal to the last.
                var alignedPoints = GetPoints(ring, tangents, offsets);
                result.SetPoints(alignedPoints);
            }

            return result;
        }

        /// <summary>
        /// A missing callback never cancels. A callback returning false makes Align return null.
        /// </summary>
        private bool ReportProgress(int progress)
        {
            return _progressCallback == null || _progressCallback.Invoke(progress);
        }

        /// <summary>
        /// Returns the direction of (vx, vy) in [0, 2π). For example, (1, -1) gives -π/4 + 2π =
        /// 7π/4 and (-1, -1) gives π/4 + π = 5π/4. A zero vector falls through every branch and
        /// yields 0.
        /// </summary>
        private double GetAngle(double vx, double vy)
        {
            var angleRad = Math.Atan(vy / vx);
            if (vx > 0.0 && vy >= 0.0)
            {
                return angleRad;
            }

            if (vx > 0.0 && vy < 0.0)
            {
                return angleRad + _twoPi;
            }

            if (vx < 0.0)
            {
                return angleRad + Math.PI;
            }

            if (vx == 0.0 && vy > 0.0)
            {
                return _halfPi;
            }

            if (vx == 0.0 && vy < 0.0)
            {
                return _twoPi - _halfPi;
            }

            return 0.0;
        }

        /// <summary>
        /// Deletes every point whose angle carries the 1e-6 marker from GetFixedAngles and returns
        /// the number deleted. Marker i belongs to point i + 1, and counter shifts later indices
        /// down by the deletions already made.
        /// </summary>
        private int GetZeroIndex(List<MapPoint2> subParts, double[] zeros)
        {
            var list = new List<int>();
            for (var i = 0; i < zeros.Length; i++)
            {
                if (zeros[i] != 1.0e-6) continue;
                list.Add(i + 1);
            }

            var counter = 0;
            for (var i = 0; i < list.Count; i++)
            {
                var value = list[i] - counter;
                // Index 0 or the last index is the closing point. The first point is dropped and
                // the last slot rewritten, so first and last stay equal.
                if (value == 0 || value == subParts.Count - 1)
                {
                    subParts.RemoveAt(0);
                    subParts[subParts.Count - 1] = subParts[0];
                }
                else
                {
                    subParts.RemoveAt(value);
                }

                counter++;
            }

            return counter;
        }

        /// <summary>
        /// Keeps the first point, then each point at least 0.01 * _settings.X from the last kept
        /// one. For example, with X = 100, points closer than 1 to their kept predecessor are
        /// skipped. An empty array makes points[0] throw.
        /// </summary>
        private List<MapPoint2> GetSubParts(MapPoint2[] points)
        {
            var points2 = new List<MapPoint2>();
            var lastX = points[0].X;
            var lastY = points[0].Y;
            points2.Add(new MapPoint2(lastX, lastY));
            var minDistance = 0.01 * _settings.X;
            for (var j = 1; j < points.Length; j++)
            {
                var x = points[j].X;
                var y = points[j].Y;
                if (!(new Vector2D2(x - lastX, y - lastY).Length() >= minDistance))
                    continue;

                points2.Add(new MapPoint2(x, y));
                lastX = x;
                lastY = y;
            }

            return points2;
        }

        /// <summary>
        /// Solves the cyclic system whose corner terms are lower[0] (row 0, last column) and
        /// upper[last] (last row, column 0). On entry, solution holds the non-cyclic solution y.
        /// The arrays first and second are the responses to the two corner terms, and x = y +
        /// x[0]·first + x[last]·second is solved for x[0] and x[last].
        /// </summary>
        private void LeftRightLes(double[] lower, double[] diagonal, double[] upper, double[] solution)
        {
            var last = diagonal.Length - 1;
            var rightSide = new double[diagonal.Length];
            rightSide[last] = -upper[last];
            var first = new double[diagonal.Length];
            LeftRight(lower, diagonal, upper, rightSide, first);
            rightSide[0] = -lower[0];
            rightSide[last] = 0.0;
            var second = new double[diagonal.Length];
            LeftRight(lower, diagonal, upper, rightSide, second);
            // The equation x[0] = y[0] + x[0]·first[0] + x[last]·second[0], with its counterpart
            // for x[last], gives firstFactor = x[0] and secondFactor = x[last] by Cramer's rule
            // with this determinant. A zero determinant yields infinities or NaN.
            var denominator = (1.0 - second[last]) * (1.0 - first[0]) - second[0] * first[last];
            var firstFactor = (solution[0] * (1.0 - second[last]) + solution[last] * second[0]) / denominator;
            var secondFactor = (solution[last] * (1.0 - first[0]) + solution[0] * first[last]) / denominator;
            for (var index = 0; index < diagonal.Length; index++)
            {
                solution[index] += firstFactor * first[index] + secondFactor * second[index];
            }
        }

        /// <summary>
        /// Wraps each angle into [0, 2π) with a single step, so only inputs within one turn outside
        /// that range are fully corrected.
        /// </summary>
        private void FixMin(double[] zeroList)
        {
            var num = 0;
            while (num < zeroList.Length)
            {
                if (zeroList[num] < 0.0)
                {
                    zeroList[num] += Math.PI * 2.0;
                }
                else if (zeroList[num] >= Math.PI * 2.0)
                {
                    zeroList[num] -= Math.PI * 2.0;
                }

                num++;
            }
        }

        /// <summary>
        /// Fills the lower (a), diagonal (b), upper (c) and right-hand (d) arrays. Row k has 2 on
        /// the diagonal and, above it, the product of the perpendicular of tangent k + 1 with
        /// tangent k + 2. Below the diagonal is the previous row's upper value, and on the right is
        /// the product of segment k + 1 with its new tangent, wrapping to segment 0 in the last
        /// row.
        /// </summary>
        private void SpFixer(double[] a, double[] b, double[] c, double[] d, MapPoint2[] points, Vector2D2[] vk)
        {
            var len = b.Length - 1;
            var segment = new Vector2D2(0.0, 0.0);
            var normal = new Vector2D2(-vk[1].Y, vk[1].X);
            var coeff = (normal * vk[2]);
            b[0] = 2.0;
            c[0] = coeff;
            for (var index = 1; index <= len; index++)
            {
                segment.X = points[index + 1].X - points[index].X;
                segment.Y = points[index + 1].Y - points[index].Y;
                d[index - 1] = (segment * vk[index]);
                a[index] = c[index - 1];
                normal.Rotate90(vk[index + 1]);
                coeff = (normal * vk[index + 2]);
                b[index] = 2.0;
                c[index] = coeff;
            }

            segment.X = points[1].X - points[0].X;
            segment.Y = points[1].Y - points[0].Y;
            d[len] = (segment * vk[len + 1]);
            // a[0] takes the last upper value, closing the cycle. This value and c[len] are the
            // corner terms that LeftRight leaves out.
            a[0] = c[len];
        }

        /// <summary>
        /// Moves point index + 1, the joint of segments index and index + 1, by previous along the
        /// perpendicular of tangent index, plus an along-tangent amount from offsets[index].
        /// previous starts from the last offset, so the first joint also sees its cyclic neighbour.
        /// </summary>
        private MapPoint2[] GetPoints(MapPoint2[] points, Vector2D2[] tangents, double[] offsets)
        {
            var resultPolygon = new MapPoint2[offsets.Length + 1];
            var last = offsets.Length - 1;
            var previous = offsets[last];
            var normal = new Vector2D2(0.0, 0.0);
            for (var index = 0; index <= last; index++)
            {
                normal.Rotate90(tangents[index]);
                previous += (normal * tangents[index + 1]) * offsets[index];
                var along = offsets[index] * (tangents[index] * tangents[index + 1]);
                var shift = normal * previous + tangents[index] * along;
                resultPolygon[index + 1] = new MapPoint2(points[index + 1].X + shift.X, points[index + 1].Y + shift.Y);
                previous = offsets[index];
            }

            // The first output point is set to the last so the ring stays closed.
            resultPolygon[0] = resultPolygon[offsets.Length];
            return resultPolygon;
        }

        /// <summary>
        /// Thomas algorithm for a non-cyclic tridiagonal system: a lies below the diagonal b, c
        /// above it, and d is the right-hand side; a[0] and c[last] are ignored. The forward sweep
        /// builds alpha and beta, and back substitution fills result. There is no pivoting, so a
        /// zero pivot gives infinities or NaN rather than an exception.
        /// </summary>
        private void LeftRight(double[] a, double[] b, double[] c, double[] d, double[] result)
        {
            var len = result.Length;
            var alpha = new double[len];
            var beta = new double[len];
            alpha[0] = -c[0] / b[0];
            beta[0] = d[0] / b[0];
            for (var index = 1; index < len; index++)
            {
                var factor = 1.0 / (b[index] + alpha[index - 1] * a[index]);
                alpha[index] = -c[index] * factor;
                beta[index] = (d[index] - beta[index - 1] * a[index]) * factor;
            }

            result[len - 1] = beta[len - 1];
            for (var index = len - 1; index > 0; index--)
            {
                result[index - 1] = alpha[index - 1] * result[index] + beta[index - 1];
            }
        }

        /// <summary>
        /// Rebuilds segment directions from the first measured direction and the snapped vertex
        /// angles, then rotates them all by the length-weighted mean deviation from the measured
        /// directions. Mode 1 also collects right-angle directions into resultList, and mode -1 may
        /// rotate the set toward that list.
        /// </summary>
        private double[] GetNewDirections(double[] subpartAngles, double[] angles, List<MapPoint2> subparts, int mode, List<double> resultList)
        {
            var sign = mode < 0 ? -1 : 1;
            if (mode >= 0)
            {
                resultList.Clear();
            }

            var resultAngles = new List<double>();
            resultAngles.Add(subpartAngles[0]);
            var direction = resultAngles[0];
            var dx = subparts[1].X - subparts[0].X;
            var dy = subparts[1].Y - subparts[0].Y;
            var subPartLength = dx * dx + dy * dy;
            var totalLength = subPartLength;
            var weightedSum = 0.0;

            for (var i = 1; i < subpartAngles.Length; i++)
            {
                // Inverts the vertex-angle formula in Align, modulo a full turn: the next
                // direction is the previous one minus π plus the fixed angle, with sign undoing a
                // later part's reversed turning.
                direction = direction - Math.PI + angles[i - 1] * sign;
                if (direction < 0.0)
                {
                    direction += _twoPi;
                }
                else if (direction >= _twoPi)
                {
                    direction -= _twoPi;
                }

                resultAngles.Add(direction);
                // Wraps the deviation into [-π, π], so measured 0.05 against rebuilt 2π - 0.05
                // counts as 0.1 rather than nearly 2π.
                var difference = subpartAngles[i] - direction;
                if (difference > Math.PI)
                {
                    difference -= _twoPi;
                }
                else if (difference < -Math.PI)
                {
                    difference += _twoPi;
                }

                // Weights are squared segment lengths, so long segments dominate the shift.
                dx = subparts[i + 1].X - subparts[i].X;
                dy = subparts[i + 1].Y - subparts[i].Y;
                subPartLength = dx * dx + dy * dy;
                totalLength += subPartLength;
                weightedSum += difference * subPartLength;
            }

            // The first segment deviates by 0 by construction, but its length still counts. For
            // example, squared lengths 4, 1 and 1 with deviations 0, 0.02 and -0.01 give (0.02 -
            // 0.01) / 6 ≈ 0.0017.
            var shift = weightedSum / totalLength;
            for (var i = 0; i < resultAngles.Count; i++)
            {
                resultAngles[i] += shift;
            }

            // Vertex i's fixed angle is paired with segment i's direction; exact equality works
            // because GetFixedAngles stores these very constants. Reducing into [0, π/2) collapses
            // directions a quarter turn apart into one value.
            if (mode > 0)
            {
                for (var i = 0; i < resultAngles.Count; i++)
                {
                    var angle = angles[i];
                    if (angle == _halfPi || angle == _threeHalfPi)
                    {
                        var reduced = resultAngles[i];
                        while (reduced >= _halfPi)
                        {
                            reduced -= _halfPi;
                        }

                        while (reduced < 0.0)
                        {
                            reduced += _halfPi;
                        }

                        resultList.Add(reduced);
                    }
                }

                // Sorted for the BinarySearch done by later parts.
                resultList.Sort();
                return resultAngles.ToArray();
            }

            // Single-part polygons, and later parts when the first part had no right angles, keep
            // the fitted directions.
            var count = resultList.Count;
            if (mode == 0 || count == 0)
            {
                return resultAngles.ToArray();
            }

            var minDelta = 1000000.0;
            var deltaSign = 0;
            for (var i = 0; i < resultAngles.Count; i++)
            {
                var angle = angles[i];
                if (angle != _halfPi && angle != _threeHalfPi)
                {
                    continue;
                }

                var reduced = resultAngles[i];
                while (reduced >= _halfPi)
                {
                    reduced -= _halfPi;
                }

                while (reduced < 0.0)
                {
                    reduced += _halfPi;
                }

                // An exact match means the part already lines up, so no rotation is applied.
                var index = resultList.BinarySearch(reduced);
                if (index >= 0)
                {
                    deltaSign = 0;
                    break;
                }

                index = ~index;
                // Distances to the nearest reference below and above wrap around the π/2 period.
                // With references 0.1 and 0.8 and a reduced value of 0.05, below = 0.05 - 0.8 +
                // π/2 ≈ 0.82 and above = 0.05, so +0.05 becomes the candidate.
                var below = index >= 1
                    ? reduced - resultList[index - 1]
                    : reduced - resultList[count - 1] + _halfPi;
                var above = index < count
                    ? resultList[index] - reduced
                    : resultList[0] - reduced + _halfPi;

                if (above < below)
                {
                    if (minDelta > above)
                    {
                        minDelta = above;
                        deltaSign = 1;
                    }

                    continue;
                }

                if (minDelta > below)
                {
                    minDelta = below;
                    deltaSign = -1;
                }
            }

            // Only the smallest candidate over all right-angle vertices is applied, and only if it
            // is within the Y tolerance.
            if (deltaSign == 0 || !(minDelta <= _settings.Y))
            {
                return resultAngles.ToArray();
            }

            minDelta *= deltaSign;
            for (var i = 0; i < resultAngles.Count; i++)
            {
                resultAngles[i] += minDelta;
            }

            return resultAngles.ToArray();
        }

        /// <summary>
        /// Snaps each angle within _settings.Y of π/2, 3π/2 or π, collects the removed deviation in
        /// residual and spreads it evenly over the unsnapped angles, so the sum of the angles stays
        /// as measured. In the result, 0 means not yet fixed. For example, with Y = 0.05 an angle
        /// of π/2 + 0.03 becomes π/2, and two unsnapped angles each grow by 0.015. Returns null
        /// when nothing snaps, or when everything snaps with a residual above 1e-9.
        /// </summary>
        private double[] GetFixedAngles(double[] angles)
        {
            var residual = 0.0;
            var fixedCount = 0;
            var result = new double[angles.Length];
            var tolerance = _settings.Y;

            for (var h = 0; h < angles.Length; h++)
            {
                result[h] = 0.0;
                // A zero angle is a spike. It gets the marker 1e-6 rather than 0, because 0 means
                // unfixed, and GetZeroIndex looks for this exact value.
                if (angles[h] == 0.0)
                {
                    result[h] = 1.0e-6;
                    residual -= 1.0e-6;
                    fixedCount++;
                    continue;
                }

                var difference = angles[h] - _halfPi;
                if (Math.Abs(difference) <= tolerance)
                {
                    result[h] = _halfPi;
                    residual += difference;
                    fixedCount++;
                    continue;
                }

                difference = angles[h] - _threeHalfPi;
                if (Math.Abs(difference) <= tolerance)
                {
                    result[h] = _threeHalfPi;
                    residual += difference;
                    fixedCount++;
                    continue;
                }

                difference = angles[h] - Math.PI;
                if (Math.Abs(difference) > tolerance)
                {
                    continue;
                }

                // A run of near-straight angles is snapped to π only while the running sum of its
                // deviations stays within tolerance. Otherwise the whole run is left unfixed.
                var straight = true;
                var sum = difference;
                int m;
                for (m = h + 1; m < angles.Length; m++)
                {
                    difference = angles[m] - Math.PI;
                    if (Math.Abs(difference) > tolerance)
                    {
                        break;
                    }

                    sum += difference;
                    if (Math.Abs(sum) > tolerance)
                    {
                        straight = false;
                        break;
                    }
                }

                if (straight)
                {
                    for (; h < m; h++)
                    {
                        result[h] = Math.PI;
                        fixedCount++;
                    }

                    residual += sum;
                }

                // Resumes at m, the first angle after the run or the one that ended it, which is
                // then checked again from the start.
                h = m - 1;
            }

            if (fixedCount == 0)
            {
                return null;
            }

            var previousCount = 0;
            var shift = 0.0;
            // Repeats until a pass fixes nothing new. Each pass adds shift to the unfixed angles.
            // An angle that would cross π is pinned to π and its deviation joins residual, and one
            // that would leave [0, 2π] keeps its measured value.
            while (previousCount != fixedCount)
            {
                previousCount = fixedCount;
                if (fixedCount == result.Length)
                {
                    // Once every angle is fixed, a residual at rounding level ends the loop,
                    // because previousCount now equals fixedCount. Any larger residual cannot be
                    // absorbed.
                    if (!(Math.Abs(residual) > 1.0e-9))
                    {
                        continue;
                    }

                    return null;
                }

                shift = residual / (angles.Length - fixedCount);
                for (var n = 0; n < angles.Length; n++)
                {
                    if (result[n] != 0.0)
                    {
                        continue;
                    }

                    var shifted = angles[n] + shift;
                    if (angles[n] <= Math.PI && shifted > Math.PI)
                    {
                        result[n] = Math.PI;
                        residual += angles[n] - Math.PI;
                        fixedCount++;
                    }
                    else if (angles[n] >= Math.PI && shifted < Math.PI)
                    {
                        result[n] = Math.PI;
                        residual += angles[n] - Math.PI;
                        fixedCount++;
                    }
                    else if (shifted > _twoPi)
                    {
                        result[n] = angles[n];
                        fixedCount++;
                    }
                    else if (shifted < 0.0)
                    {
                        result[n] = angles[n];
                        fixedCount++;
                    }
                }
            }

            // Applies the last computed shift to the angles still unfixed.
            for (var s = 0; s < angles.Length; s++)
            {
                if (result[s] != 0.0)
                {
                    continue;
                }

                result[s] = angles[s] + shift;
            }

            return result;
        }
    }
}
