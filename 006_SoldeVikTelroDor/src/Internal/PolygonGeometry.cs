/*
 * Turns each ring of an input shape into a regularized ring. ConvertShape reads the ring from the
 * writer's buffered blob, rereads it as angles, snaps them with FitAngles, rebuilds segment
 * directions in AdjustDirections, and moves the vertices through a cyclic tridiagonal solve before
 * WritePoints hands the ring to the output shape. LoadSettings must run first, since the
 * tolerances it sets drive point thinning, snapping and hole alignment. Parts are handled in blob
 * order: a positive part followed by a negative one fills a list of reference directions, and the
 * negative parts after it are matched against that list.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The tolerances are per instance and set by LoadSettings; the constants are shared.
/// </summary>
internal sealed class PolygonGeometry
{
    /// <summary>
    /// Radians; it bounds both angle snapping and the final hole rotation.
    /// </summary>
    private double _angleTolerance;
    private double _lengthTolerance;

    /// <summary>
    /// Angles this close to zero or to a straight angle count as such when choosing the ring's
    /// starting vertex.
    /// </summary>
    private static double _tinySegment = 1.0E-05;
    private static double _PI_By2 = 1.5707963267948966;
    /// <summary>
    /// Holds the same value as _PI_Times_2 minus _PI_By2 and is the second corner value FitAngles
    /// snaps to.
    /// </summary>
    private static double _PI_By3 = 4.71238898038469;
    private static double _PI_Times_2 = 6.283185307179586;

    /// <summary>
    /// Gives a vector's direction in [0, 2π): dx = 1, dy = -1 gives -π/4 + 2π = 7π/4, and dx = -1,
    /// dy = -1 gives π/4 + π = 5π/4. A zero vector falls through to 0.
    /// </summary>
    public static double QuadrantAngle(double dx, double dy)
    {
        double r = Math.Atan(dy / dx);

        if (dx > 0.0 && dy >= 0.0)
            return r;

        if (dx > 0.0 && dy < 0.0)
            return r + _PI_Times_2;
        else if (dx < 0.0)
            return r + Math.PI;
        else if (dx == 0.0 && dy > 0.0)
            return _PI_By2;
        else if (dx == 0.0 && dy < 0.0)
            return _PI_Times_2 - _PI_By2;

        return 0.0;
    }

    /// <summary>
    /// Skips a leading 4-byte value, then reads the angle tolerance and the length tolerance as
    /// doubles in that order; it always returns 0.
    /// </summary>
    public int LoadSettings(byte[] data, Codec.CodecContext context)
    {
        BinaryReader pBlobReader = new BinaryReader(new MemoryStream(data));

        pBlobReader.ReadUInt32();
        _angleTolerance = pBlobReader.ReadDouble();
        _lengthTolerance = pBlobReader.ReadDouble();

        return 0;
    }

    /// <summary>
    /// Returns null for the whole shape if any ring is left with fewer than 4 points, and otherwise
    /// the shape with every part written in order.
    /// </summary>
    public ISerializable ConvertShape(BinaryWriter writer, Type shapeType, Codec.CodecContext context)
    {
        byte[] pBlob = ((MemoryStream)writer.BaseStream).ToArray();

        if (pBlob == null)
            return null;

        BinaryReader pBlobReader = new BinaryReader(new MemoryStream(pBlob));

        // The header is a 4-byte value and 16 skipped bytes, then the part count and one signed
        // point count per part, read as unsigned and cast so a set high bit becomes negative.
        pBlobReader.ReadUInt32();
        pBlobReader.ReadBytes(16);
        int numParts = (int)pBlobReader.ReadUInt32();
        ISerializable shape = Activator.CreateInstance(shapeType) as ISerializable;

        int[] partSizes = new int[numParts];
        for (int i = 0; i < numParts; i++)
            partSizes[i] = (int)pBlobReader.ReadUInt32();

        List<double> referenceAngles = new List<double>();

        for (int part = 0; part < numParts; part++)
        {
            // The absolute count is read even when points are dropped, which keeps the reader
            // aligned with the next part.
            int numPoints = Math.Abs(partSizes[part]);
            List<Point> points = ReadFromMemory(pBlobReader, numPoints);
            numPoints = points.Count;

            double[] directions = null;
            double[] fittedAngles = null;
            // The sign of the stored count is the ring's orientation, and WritePoints writes it
            // back the same way.
            int orientation = Math.Sign(partSizes[part]);

            while (true)
            {
                // A closed triangle already needs 4 points (the last repeats the first), so fewer
                // cannot form a ring.
                if (numPoints < 4)
                    return null;

                double[] angles = new double[numPoints - 1];
                directions = new double[numPoints - 1];

                // Segment i runs from point i to point i + 1, so directions[i] is segment i's
                // direction.
                Vector2 segment = new Vector2(points[1].X - points[0].X, points[1].Y - points[0].Y);
                for (int i = 1; i < numPoints - 1; i++)
                {
                    directions[i - 1] = QuadrantAngle(segment.X, segment.Y);
                    segment = new Vector2(points[i + 1].X - points[i].X, points[i + 1].Y - points[i].Y);
                }
                directions[numPoints - 2] = QuadrantAngle(segment.X, segment.Y);

                // The angle at vertex i + 1 comes from the turn between segments i and i + 1, with
                // the sign flipped for negative orientation; directions 0 then π/2 with
                // orientation 1 give π + π/2, which FitAngles snaps to the _PI_By3 value.
                for (int i = 0; i < numPoints - 2; i++)
                    angles[i] = Math.PI - (directions[i] - directions[i + 1]) * orientation;
                // The last angle wraps from the last segment back to the first, so there is one
                // angle per segment.
                angles[numPoints - 2] = Math.PI - (directions[numPoints - 2] - directions[0]) * orientation;

                NormalizeAngles(angles);
                fittedAngles = FitAngles(angles);

                if (fittedAngles == null)
                    break;

                // Removing vertices changes the angles, so they are recomputed until a pass
                // removes none or nothing can be fitted.
                if (RemoveZeroAngleVertices(points, fittedAngles) == 0)
                    break;

                numPoints = points.Count;
            }

            Point[] ring = points.ToArray();

            // Nothing snapped within tolerance, so the part is written as read.
            if (fittedAngles == null)
            {
                WritePoints(shape, points.ToArray(), orientation);
                continue;
            }

            // Rotates the ring until its last fitted angle is a true corner, neither straight nor
            // near zero. Rotating the closed point array puts the old first point twice at the
            // end, so the last slot is reset to the new first point to keep the ring closed.
            while (Math.Abs(fittedAngles[fittedAngles.Length - 1] - Math.PI) < _tinySegment || Math.Abs(fittedAngles[fittedAngles.Length - 1]) < _tinySegment)
            {
                ArrayRotation.RotateLeft<double>(fittedAngles);
                ArrayRotation.RotateLeft<double>(directions);
                ArrayRotation.RotateLeft<Point>(ring);
                ring[numPoints - 1] = ring[0];
            }

            // A positive part followed by a negative one keeps 1 and records reference directions;
            // a positive part with no negative part after it gets 0 and records nothing; negative
            // parts keep -1 and are aligned to the last recorded list.
            int holeOrientation = orientation;
            if (orientation > 0 && (part + 1 >= numParts || partSizes[part + 1] > 0))
                holeOrientation = 0;

            double[] newDirections = AdjustDirections(directions, fittedAngles, new List<Point>(ring), holeOrientation, referenceAngles);

            double[] diagonal = new double[newDirections.Length];
            double[] upper = new double[newDirections.Length];
            double[] lower = new double[newDirections.Length];
            double[] rhs = new double[newDirections.Length];
            double[] offsets = new double[newDirections.Length];
            // Two extra tangents repeat the first two, so BuildSystem can read tangents[i + 2]
            // across the wrap.
            Vector2[] tangents = new Vector2[newDirections.Length + 2];

            for (int i = 0; i < newDirections.Length; i++)
                tangents[i] = new Vector2(Math.Cos(newDirections[i]), Math.Sin(newDirections[i]));

            tangents[newDirections.Length] = tangents[0];
            tangents[newDirections.Length + 1] = tangents[1];

            // The plain tridiagonal solve ignores the corner couplings lower[0] and upper[last];
            // SolveCyclic then corrects that result in place.
            BuildSystem(lower, diagonal, upper, rhs, ring, tangents);
            SolveTridiagonal(lower, diagonal, upper, rhs, offsets);
            SolveCyclic(lower, diagonal, upper, offsets);
            Point[] result = OffsetPoints(ring, tangents, offsets);
            WritePoints(shape, result, orientation);
        }

        return shape;
    }

    /// <summary>
    /// fittedAngles[i] belongs to the vertex between segments i and i + 1, hence index i + 1.
    /// Indices are ascending, so each is shifted down by the number already removed.
    /// </summary>
    private int RemoveZeroAngleVertices(List<Point> points, double[] angles)
    {
        List<int> indices = new List<int>();

        for (int i = 0; i < angles.Length; i++)
        {
            if (angles[i] == 1e-06)
                indices.Add(i + 1);
        }

        int removed = 0;

        for (int i = 0; i < indices.Count; i++)
        {
            int index = indices[i] - removed;

            // Vertex 0 and the closing copy are the same point, so the first point is removed and
            // the new first point is copied over the last to keep the ring closed.
            if (index == 0 || index == points.Count - 1)
            {
                points.RemoveAt(0);
                points[points.Count - 1] = points[0];
            }
            else
            {
                points.RemoveAt(index);
            }

            removed++;
        }

        return removed;
    }

    /// <summary>
    /// Keeps the first point, then each point at least minLength from the last kept point; with a
    /// length tolerance of 0.5, points closer than 0.005 are dropped.
    /// </summary>
    private List<Point> ReadFromMemory(BinaryReader pMemoryReader, int numPoints)
    {
        List<Point> pPoints = new List<Point>();

        double lastX = pMemoryReader.ReadDouble();
        double lastY = pMemoryReader.ReadDouble();
        pPoints.Add(new Point(lastX, lastY));

        double minLength = 0.01 * _lengthTolerance;

        for (int i = 1; i < numPoints; i++)
        {
            double x = pMemoryReader.ReadDouble();
            double y = pMemoryReader.ReadDouble();

            if (new Vector2(x - lastX, y - lastY).Length() >= minLength)
            {
                pPoints.Add(new Point(x, y));
                lastX = x;
                lastY = y;
            }
        }

        return pPoints;
    }

    /// <summary>
    /// Expects solution to hold the plain tridiagonal result. It solves two auxiliary systems whose
    /// right-hand sides carry the corner entries, then adds multiples of both, chosen from a 2 by 2
    /// determinant, so the first and last rows also satisfy the wrap-around terms. A zero
    /// determinant yields infinities or NaN.
    /// </summary>
    private void SolveCyclic(double[] lower, double[] diagonal, double[] upper, double[] solution)
    {
        int last = diagonal.Length - 1;

        double[] correction = new double[diagonal.Length];
        // The first auxiliary right-hand side is all zero except the last row.
        correction[last] = -upper[last];

        double[] first = new double[diagonal.Length];
        SolveTridiagonal(lower, diagonal, upper, correction, first);

        // The same array is reused, so the last row is cleared again to leave only the first row
        // set.
        correction[0] = -lower[0];
        correction[last] = 0.0;

        double[] second = new double[diagonal.Length];
        SolveTridiagonal(lower, diagonal, upper, correction, second);

        double determinant = (1.0 - second[last]) * (1.0 - first[0]) - second[0] * first[last];
        double firstFactor = (solution[0] * (1.0 - second[last]) + solution[last] * second[0]) / determinant;
        double secondFactor = (solution[last] * (1.0 - first[0]) + solution[0] * first[last]) / determinant;

        for (int i = 0; i < diagonal.Length; i++)
            solution[i] += firstFactor * first[i] + secondFactor * second[i];
    }

    /// <summary>
    /// One wrap is enough because the angles from ConvertShape lie in (-π, 3π).
    /// </summary>
    private static void NormalizeAngles(double[] angles)
    {
        for (int i = 0; i < angles.Length; i++)
        {
            if (angles[i] < 0.0)
                angles[i] += _PI_Times_2;
            else if (angles[i] >= _PI_Times_2)
                angles[i] -= _PI_Times_2;
        }
    }

    /// <summary>
    /// Each row i has 2 on the diagonal and, off the diagonal, the product of the perpendicular of
    /// tangent i + 1 with tangent i + 2. lower[i] copies upper[i - 1], so the matrix is symmetric.
    /// The right-hand side is each original segment's projection onto its new direction. The last
    /// row uses segment 0 and wraps through lower[0].
    /// </summary>
    private void BuildSystem(double[] lower, double[] diagonal, double[] upper, double[] rhs, Point[] points, Vector2[] tangents)
    {
        int last = diagonal.Length - 1;

        Vector2 chord = new Vector2(0.0, 0.0);
        // The perpendicular of tangents[1] is built by hand as (-Y, X) for row 0; later rows use
        // SetPerpendicular.
        Vector2 normal = new Vector2(-tangents[1].Y, tangents[1].X);
        double cross = normal * tangents[2];
        diagonal[0] = 2.0;
        upper[0] = cross;

        for (int i = 1; i <= last; i++)
        {
            chord.X = points[i + 1].X - points[i].X;
            chord.Y = points[i + 1].Y - points[i].Y;
            rhs[i - 1] = chord * tangents[i];
            lower[i] = upper[i - 1];
            normal.AssignPerpendicular(tangents[i + 1]);
            cross = normal * tangents[i + 2];
            diagonal[i] = 2.0;
            upper[i] = cross;
        }

        chord.X = points[1].X - points[0].X;
        chord.Y = points[1].Y - points[0].Y;
        rhs[last] = chord * tangents[last + 1];
        lower[0] = upper[last];
    }

    /// <summary>
    /// Moves point i + 1 along the normal of segment i by a term built from the previous offset
    /// plus a share of offsets[i], and along tangent i by offsets[i] times the tangents' product.
    /// The first vertex takes offsets[last] as its previous offset, so the ring wraps.
    /// </summary>
    private Point[] OffsetPoints(Point[] points, Vector2[] tangents, double[] offsets)
    {
        Point[] result = new Point[offsets.Length + 1];
        int last = offsets.Length - 1;
        double along = offsets[last];
        Vector2 normal = new Vector2(0.0, 0.0);

        for (int i = 0; i <= last; i++)
        {
            normal.AssignPerpendicular(tangents[i]);
            along += (normal * tangents[i + 1]) * offsets[i];
            double projection = offsets[i] * (tangents[i] * tangents[i + 1]);
            Vector2 shift = normal * along + tangents[i] * projection;
            result[i + 1] = new Point(points[i + 1].X + shift.X, points[i + 1].Y + shift.Y);
            along = offsets[i];
        }

        // Point 0 is copied from the last computed point, so the output ring is closed.
        result[0] = result[offsets.Length];
        return result;
    }

    /// <summary>
    /// Forward elimination without pivoting stores each unknown as factors[i] times the next
    /// unknown plus values[i], then back substitution fills it from the end. A zero diagonal[0] or
    /// a zero running denominator gives infinities. lower[0] and upper[n - 1] are never read.
    /// </summary>
    private void SolveTridiagonal(double[] lower, double[] diagonal, double[] upper, double[] rhs, double[] solution)
    {
        int n = solution.Length;
        double[] factors = new double[n];
        double[] values = new double[n];

        factors[0] = -upper[0] / diagonal[0];
        values[0] = rhs[0] / diagonal[0];

        for (int i = 1; i < n; i++)
        {
            double denominator = 1.0 / (diagonal[i] + factors[i - 1] * lower[i]);
            factors[i] = -upper[i] * denominator;
            values[i] = (rhs[i] - values[i - 1] * lower[i]) * denominator;
        }

        solution[n - 1] = values[n - 1];

        for (int i = n - 1; i > 0; i--)
            solution[i - 1] = factors[i - 1] * solution[i] + values[i - 1];
    }

    /// <summary>
    /// Packs X, Y pairs as doubles and has the shape read them back with a signed count, so a
    /// 5-point ring of orientation -1 is passed as -5.
    /// </summary>
    private void WritePoints(ISerializable shape, Point[] points, int orientation)
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            long count = points.Length;

            for (int i = 0; i < count; i++)
            {
                writer.Write(points[i].X);
                writer.Write(points[i].Y);
            }

            using (MemoryStream input = new MemoryStream(stream.ToArray()))
            using (BinaryReader reader = new BinaryReader(input))
            {
                shape.Deserialize(reader, (int)count * orientation);
            }
        }
    }

    /// <summary>
    /// Rebuilds each direction from the previous one and the fitted angle at the vertex between
    /// them, which inverts the angle formula in ConvertShape. turn is -1 only for negative parts.
    /// </summary>
    private double[] AdjustDirections(double[] directions, double[] angles, List<Point> points, int holeOrientation, List<double> referenceAngles)
    {
        int turn;

        if (holeOrientation < 0)
        {
            turn = -1;
        }
        else
        {
            turn = 1;
            referenceAngles.Clear();
        }

        List<double> result = new List<double>();
        result.Add(directions[0]);

        double direction = result[0];
        double dx = points[1].X - points[0].X;
        double dy = points[1].Y - points[0].Y;
        double weight = dx * dx + dy * dy;
        double totalWeight = weight;
        double weightedDifference = 0.0;

        // Each wrapped gap between the original and the rebuilt direction is weighted by the
        // squared segment length. Segment 0 adds weight with a zero gap, so lengths 1 and 2 with a
        // gap of 0.05 on the second give 0.2 / 5 = 0.04.
        for (int i = 1; i < directions.Length; i++)
        {
            direction = direction - Math.PI + angles[i - 1] * turn;

            if (direction < 0.0)
                direction += _PI_Times_2;
            else if (direction >= _PI_Times_2)
                direction -= _PI_Times_2;

            result.Add(direction);

            double difference = directions[i] - direction;

            if (difference > Math.PI)
                difference -= _PI_Times_2;
            else if (difference < -Math.PI)
                difference += _PI_Times_2;

            dx = points[i + 1].X - points[i].X;
            dy = points[i + 1].Y - points[i].Y;
            weight = dx * dx + dy * dy;

            totalWeight += weight;
            weightedDifference += difference * weight;
        }

        // Turning every direction by this weighted mean keeps the fitted angles while staying
        // close to the original directions.
        double rotation = weightedDifference / totalWeight;

        for (int i = 0; i < result.Count; i++)
            result[i] = result[i] + rotation;

        // Exact equality works because FitAngles stores these constants unchanged. Each corner
        // direction is reduced into [0, π/2) and kept sorted for the negative parts that follow.
        if (holeOrientation > 0)
        {
            for (int i = 0; i < result.Count; i++)
            {
                double angle = angles[i];

                if (angle == _PI_By2 || angle == _PI_By3)
                {
                    double reduced = result[i];

                    while (reduced >= _PI_By2)
                        reduced -= _PI_By2;

                    while (reduced < 0.0)
                        reduced += _PI_By2;

                    referenceAngles.Add(reduced);
                }
            }

            referenceAngles.Sort();
            return result.ToArray();
        }

        // Positive parts with no negative part after them, and negative parts with no recorded
        // list, stop here with only the mean rotation applied.
        int count = referenceAngles.Count;

        if (holeOrientation == 0 || count == 0)
            return result.ToArray();

        double bestShift = 1e+06;
        int shiftSign = 0;

        for (int i = 0; i < result.Count; i++)
        {
            double angle = angles[i];

            if (angle == _PI_By2 || angle == _PI_By3)
            {
                double reduced = result[i];

                while (reduced >= _PI_By2)
                    reduced -= _PI_By2;

                while (reduced < 0.0)
                    reduced += _PI_By2;

                // A negative BinarySearch result is the complement of the insertion index, so the
                // neighbours are the entries at index - 1 and index.
                int index = referenceAngles.BinarySearch(reduced);

                // An exact match means the part already shares a reference, so no shift is
                // applied and the search ends.
                if (index >= 0)
                {
                    shiftSign = 0;
                    break;
                }

                index = ~index;

                // Past either end of the list, the gap is measured to the entry at the other end
                // plus the _PI_By2 period.
                double below;
                if (index >= 1)
                    below = reduced - referenceAngles[index - 1];
                else
                    below = reduced - referenceAngles[count - 1] + _PI_By2;

                double above;
                if (index < count)
                    above = referenceAngles[index] - reduced;
                else
                    above = referenceAngles[0] - reduced + _PI_By2;

                if (above < below)
                {
                    if (bestShift > above)
                    {
                        bestShift = above;
                        shiftSign = 1;
                    }
                }
                else if (bestShift > below)
                {
                    bestShift = below;
                    shiftSign = -1;
                }
            }
        }

        // The whole negative part is turned toward the nearest reference only when the smallest
        // gap found is within the angle tolerance.
        if (shiftSign == 0 || !(bestShift <= _angleTolerance))
            return result.ToArray();

        bestShift *= shiftSign;

        for (int i = 0; i < result.Count; i++)
            result[i] = result[i] + bestShift;

        return result.ToArray();
    }

    /// <summary>
    /// Snaps angles to _PI_By2, _PI_By3 or π. It then spreads the total amount removed evenly over
    /// the angles still free, so the sum of all angles is unchanged. A fitted value of 0.0 marks an
    /// angle that is still free.
    /// </summary>
    private double[] FitAngles(double[] angles)
    {
        double deviation = 0.0;
        int fixedCount = 0;
        double[] fitted = new double[angles.Length];

        for (int i = 0; i < angles.Length; i++)
        {
            fitted[i] = 0.0;

            // A zero angle is stored as 1e-06 so it counts as fixed rather than free, and its
            // change is still added to deviation.
            if (angles[i] == 0.0)
            {
                fitted[i] = 1e-06;
                deviation -= 1e-06;
                fixedCount++;
                continue;
            }

            double delta = angles[i] - _PI_By2;

            if (Math.Abs(delta) <= _angleTolerance)
            {
                fitted[i] = _PI_By2;
                deviation += delta;
                fixedCount++;
            }
            else
            {
                delta = angles[i] - _PI_By3;

                if (Math.Abs(delta) <= _angleTolerance)
                {
                    fitted[i] = _PI_By3;
                    deviation += delta;
                    fixedCount++;
                }
                else
                {
                    // A run of near-straight angles snaps to π only while the running sum of its
                    // gaps stays within tolerance. Otherwise the run stays free, and the angle
                    // where the run stopped is tested again on the next iteration.
                    delta = angles[i] - Math.PI;

                    if (Math.Abs(delta) <= _angleTolerance)
                    {
                        bool straight = true;
                        double sum = delta;
                        int end = i + 1;

                        for (; end < angles.Length; end++)
                        {
                            delta = angles[end] - Math.PI;

                            if (Math.Abs(delta) > _angleTolerance)
                                break;

                            sum += delta;

                            if (Math.Abs(sum) > _angleTolerance)
                            {
                                straight = false;
                                break;
                            }
                        }

                        if (straight)
                        {
                            for (; i < end; i++)
                            {
                                fitted[i] = Math.PI;
                                fixedCount++;
                            }

                            deviation += sum;
                        }

                        i = end - 1;
                    }
                }
            }
        }

        // Returning null makes ConvertShape write the ring unchanged.
        if (fixedCount == 0)
            return null;

        int previousCount = 0;
        double share = 0.0;

        // Each pass may fix more angles, which changes the share, so it repeats until a pass fixes
        // none.
        while (previousCount != fixedCount)
        {
            previousCount = fixedCount;

            // With every angle fixed, any leftover deviation cannot be absorbed, so the fit fails.
            // A leftover within 1e-9 ends the loop instead, because the counts now match.
            if (fixedCount == fitted.Length)
            {
                if (!(Math.Abs(deviation) > 1e-09))
                    continue;

                return null;
            }

            share = deviation / (angles.Length - fixedCount);

            for (int i = 0; i < angles.Length; i++)
            {
                if (fitted[i] != 0.0)
                    continue;

                double angle = angles[i] + share;

                // A free angle the share would push across π is pinned at π and its gap joins
                // deviation. One the share would push outside [0, 2π] keeps its original value.
                if (angles[i] <= Math.PI && angle > Math.PI)
                {
                    fitted[i] = Math.PI;
                    double delta = angles[i] - Math.PI;
                    deviation += delta;
                    fixedCount++;
                }
                else if (angles[i] >= Math.PI && angle < Math.PI)
                {
                    fitted[i] = Math.PI;
                    double delta = angles[i] - Math.PI;
                    deviation += delta;
                    fixedCount++;
                }
                else if (angle > _PI_Times_2)
                {
                    fitted[i] = angles[i];
                    fixedCount++;
                }
                else if (angle < 0.0)
                {
                    fitted[i] = angles[i];
                    fixedCount++;
                }
            }
        }

        // The remaining free angles take the share from the last pass.
        for (int i = 0; i < angles.Length; i++)
        {
            if (fitted[i] == 0.0)
                fitted[i] = angles[i] + share;
        }

        return fitted;
    }
}
