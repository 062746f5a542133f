/*
 * Squares off polygon rings read from a binary buffer. Each part's interior angles are measured
 * from its edge directions. Angles near π/2, 3π/2 or π are snapped, and the remaining angles are
 * shifted so the total is kept. The vertices are then moved by solving a cyclic tridiagonal system
 * along the new edge directions. Preprocess must run first, because it sets _maxDelta (angle
 * tolerance) and _xyTolerance (distance tolerance), which later steps read. An outer ring that is
 * followed by holes leaves its snapped directions in a shared list, and those holes are then
 * rotated into line with it.
 */
using System;
using System.IO;
using System.Linq;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Tools.SquareOffPolygons;

namespace SoldeVik.Algorithms.Core
{
  public class PolygonOrthogonalization
  {
    /// <summary>
    /// Used only to pick the closing vertex: a fixed angle within this of π or of zero is rotated
    /// away from the last position.
    /// </summary>
    private static double MaxPiDelta = 0.00001;
    /// <summary>
    /// GetNewDirections compares fixed angles to these fields with ==, which works because
    /// GetFixedAngles stores these same values.
    /// </summary>
    private static double Half_PI = 1.5707963267948966;
    private static double OneAndHalf_PI = 4.71238898038469;
    private static double Two_PI = 6.283185307179586;

    private double _maxDelta;
    private double _xyTolerance;

    /// <summary>
    /// Returns the direction of (x, y) in [0, 2π). For example, (1, -1) gives -π/4 + 2π = 7π/4 and
    /// (-1, 0) gives π. For (0, 0), y / x is NaN, no branch matches, and the result is 0.
    /// </summary>
    public static double GetAngle(double x, double y)
    {
      var a = Math.Atan(y / x);
      if (x > 0.0 && y >= 0.0) return a;
      if (x > 0.0 && y < 0.0) return a + Two_PI;
      if (x < 0.0) return a + Math.PI;
      if (x == 0.0 && y > 0.0) return Half_PI;
      if (x == 0.0 && y < 0.0) return Two_PI - Half_PI;
      return 0.0;
    }

    /// <summary>
    /// The header holds an Int64 followed by two doubles, which become _maxDelta and _xyTolerance.
    /// The method always returns 0.
    /// </summary>
    public int Preprocess(byte[] header, Native.ProgressorHandler progressor)
    {
      var headerBinaryReader = new BinaryReader(new MemoryStream(header));
      var inputCount = headerBinaryReader.ReadInt64();
      this._maxDelta = headerBinaryReader.ReadDouble();
      this._xyTolerance = headerBinaryReader.ReadDouble();
      return 0;
    }

    /// <summary>
    /// The writer's stream must be a MemoryStream, or the cast throws. Its layout is an Int64, 16
    /// bytes, a part count, one signed Int64 size per part, then X/Y doubles for each part. Each
    /// part is snapped, re-solved and appended to a new instance of type.
    /// </summary>
    public IXTGeometry GetResultGeometry(BinaryWriter binaryWriter, Type type, Native.ProgressorHandler progressor)
    {
      var inputByteArray = ((MemoryStream) binaryWriter.BaseStream).ToArray();
      if (inputByteArray == null)
        return (IXTGeometry) null;
      var binaryReader = new BinaryReader(new MemoryStream(inputByteArray));
      binaryReader.ReadInt64();
      binaryReader.ReadBytes(16);
      var partCount = (int) binaryReader.ReadInt64();
      var result = Activator.CreateInstance(type) as IXTGeometry;
      // The sign of each size sets the orientation used in the angle formula and is carried into
      // the output point count.
      var partSizes = new int[partCount];
      for (var index = 0; index < partCount; ++index)
        partSizes[index] = (int) binaryReader.ReadInt64();
      var directions = new System.Collections.Generic.List<double>();
      for (var index = 0; index < partCount; ++index)
      {
        var pointCount = Math.Abs(partSizes[index]);
        var points = GetPolygonPoints(binaryReader, pointCount);
        pointCount = points.Count;
        double[] edgeAngles;
        double[] fixedAngles;
        int sign;
        // Repeats measure, snap and remove until no vertex is dropped, so the angles always match
        // the current point list.
        while (true)
        {
          // A ring needs three vertices plus the closing repeat. Returning here drops the whole
          // result, including parts already added.
          if (pointCount < 4)
            return null;
          var angles = new double[pointCount - 1];
          edgeAngles = new double[pointCount - 1];
          var edge = new Vector2D(points[1].X - points[0].X, points[1].Y - points[0].Y);
          // edgeAngles[k] is the direction from points[k] to points[k + 1]. The loop stores the
          // previous edge before building the next one.
          for (var index1 = 1; index1 < pointCount - 1; ++index1)
          {
            edgeAngles[index1 - 1] = GetAngle(edge.X, edge.Y);
            edge = new Vector2D(points[index1 + 1].X - points[index1].X, points[index1 + 1].Y - points[index1].Y);
          }
          edgeAngles[pointCount - 2] = GetAngle(edge.X, edge.Y);
          sign = Math.Sign(partSizes[index]);
          for (var index1 = 0; index1 < pointCount - 2; ++index1)
            angles[index1] = Math.PI - (edgeAngles[index1] - edgeAngles[index1 + 1]) * (double) sign;
          // The last angle lies between the last edge and the first, at the closing vertex.
          angles[pointCount - 2] = Math.PI - (edgeAngles[pointCount - 2] - edgeAngles[0]) * (double) sign;
          NormalizeAngles(angles);
          fixedAngles = GetFixedAngles(angles);
          // A null from GetFixedAngles ends the loop, and the ring is written with only
          // near-duplicate points removed.
          if (fixedAngles != null && RemovePoints(points, fixedAngles) != 0)
            pointCount = points.Count;
          else
            break;
        }

        var pointArray = points.ToArray<Point>();
        if (fixedAngles == null)
        {
          PrepareResult(result, points.ToArray<Point>(), sign);
        }
        else
        {
          // Rotates until the closing vertex is neither near-straight nor near-zero, so the ring
          // starts and ends at a real corner.
          while (Math.Abs(fixedAngles[fixedAngles.Length - 1] - Math.PI) < PolygonOrthogonalization.MaxPiDelta ||
                 Math.Abs(fixedAngles[fixedAngles.Length - 1]) < PolygonOrthogonalization.MaxPiDelta)
          {
            SquareOffPolygonsUtils.Rotate(fixedAngles);
            SquareOffPolygonsUtils.Rotate(edgeAngles);
            SquareOffPolygonsUtils.Rotate(pointArray);
            // Re-closes the ring after each rotation.
            pointArray[pointCount - 1] = pointArray[0];
          }

          var directionSign = sign;
          // An outer ring followed by a hole uses sign 1, which records its directions. Any other
          // outer ring uses 0, which clears the list and skips alignment. Holes keep -1 and align
          // to the recorded directions.
          if (sign > 0 && (index + 1 >= partCount || partSizes[index + 1] > 0))
            directionSign = 0;
          var normal = GetNewDirections(edgeAngles, fixedAngles, pointArray.ToList(), directionSign, directions);
          var mainDiagonal = new double[normal.Length];
          var upperDiagonal = new double[normal.Length];
          var lowerDiagonal = new double[normal.Length];
          var rightSide = new double[normal.Length];
          var V = new double[normal.Length];
          // Two wrap-around copies let R[index + 1] and R[index + 2] be read without modulo
          // arithmetic.
          var R = new Vector2D[normal.Length + 2];
          for (var index1 = 0; index1 < normal.Length; ++index1)
            R[index1] = new Vector2D(Math.Cos(normal[index1]), Math.Sin(normal[index1]));
          R[normal.Length] = R[0];
          R[normal.Length + 1] = R[1];
          BuildNewTridiagonalMatrix(lowerDiagonal, mainDiagonal, upperDiagonal, rightSide, pointArray, R);
          // The plain tridiagonal solve must come first. SolveAdditionalSystems then corrects V in
          // place for the corner entries c[0] and b[last].
          TridiagonalMatrixSolve(lowerDiagonal, mainDiagonal, upperDiagonal, rightSide, V);
          SolveAdditionalSystems(lowerDiagonal, mainDiagonal, upperDiagonal, V);
          Point[] newPoints = GetNewFinalApproximation(pointArray, R, V);
          PrepareResult(result, newPoints, sign);
        }
      }

      return result;
    }

    /// <summary>
    /// Removes vertices whose fixed angle is exactly zero. fixedAngles[k] belongs to vertex k + 1.
    /// Returns how many were removed.
    /// </summary>
    private int RemovePoints(System.Collections.Generic.List<Point> points, double[] fixedAngles)
    {
      var intList = new System.Collections.Generic.List<int>();
      for (var index = 0; index < fixedAngles.Length; ++index)
      {
        if (fixedAngles[index] == 1E-06)
          intList.Add(index + 1);
      }

      var removed = 0;
      for (var index = 0; index < intList.Count; ++index)
      {
        // Each earlier removal shifts later indexes down by one.
        var i = intList[index] - removed;
        // Removing the first or closing vertex drops index 0 and copies the new first point over
        // the last, so the ring stays closed.
        if (i == 0 || i == points.Count - 1)
        {
          points.RemoveAt(0);
          points[points.Count - 1] = points[0];
        }
        else
          points.RemoveAt(i);
        ++removed;
      }
      return removed;
    }

    /// <summary>
    /// The first point is always read and kept. Later points are read but skipped while closer than
    /// 1% of _xyTolerance to the last kept point, so _xyTolerance 0.1 drops steps under 0.001.
    /// </summary>
    private System.Collections.Generic.List<Point> GetPolygonPoints(BinaryReader binaryReader, int pointCount)
    {
      var pointList = new System.Collections.Generic.List<Point>();
      var previousX = binaryReader.ReadDouble();
      var previousY = binaryReader.ReadDouble();
      pointList.Add(new Point(previousX, previousY));
      var minDistance = 0.01 * this._xyTolerance;
      for (var index = 1; index < pointCount; ++index)
      {
        var x = binaryReader.ReadDouble();
        var y = binaryReader.ReadDouble();
        if (new Vector2D(x - previousX, y - previousY).Norm() >= minDistance)
        {
          pointList.Add(new Point(x, y));
          previousX = x;
          previousY = y;
        }
      }
      return pointList;
    }

    /// <summary>
    /// Turns the plain tridiagonal solution x into the solution of the cyclic system. In that
    /// system, c[0] multiplies x[last] in row 0 and b[last] multiplies x[0] in the last row.
    /// </summary>
    private void SolveAdditionalSystems(double[] c, double[] a, double[] b, double[] x)
    {
      var length = a.Length - 1;
      var rightSide = new double[a.Length];
      // firstSolution answers the right side -b[last] at the last row, and secondSolution answers
      // -c[0] at row 0. rightSide is reused, so the two solves must stay in this order.
      rightSide[length] = -b[length];
      var firstSolution = new double[a.Length];
      TridiagonalMatrixSolve(c, a, b, rightSide, firstSolution);
      rightSide[0] = -c[0];
      rightSide[length] = 0.0;
      var secondSolution = new double[a.Length];
      TridiagonalMatrixSolve(c, a, b, rightSide, secondSolution);
      // d is the determinant of the 2×2 system for the corrected x[0] and x[last]. The two factors
      // are its Cramer solutions.
      var d = (1.0 - secondSolution[length]) * (1.0 - firstSolution[0]) - secondSolution[0] * firstSolution[length];
      var firstFactor = (x[0] * (1.0 - secondSolution[length]) + x[length] * secondSolution[0]) / d;
      var secondFactor = (x[length] * (1.0 - firstSolution[0]) + x[0] * firstSolution[length]) / d;
      for (var index = 0; index < a.Length; ++index)
        x[index] += firstFactor * firstSolution[index] + secondFactor * secondSolution[index];
    }

    /// <summary>
    /// Edge angles lie in [0, 2π), so interior angles fall in (-π, 3π) and a single add or subtract
    /// of 2π brings them into [0, 2π).
    /// </summary>
    private static void NormalizeAngles(double[] angles)
    {
      for (var index = 0; index < angles.Length; ++index)
      {
        if (angles[index] < 0.0)
          angles[index] += Two_PI;
        else if (angles[index] >= Two_PI)
          angles[index] -= Two_PI;
      }
    }

    /// <summary>
    /// Fills a cyclic tridiagonal system from vectors A, B and dV combined with Vector2D's %
    /// operator. c[0] and b[last] hold the wrap-around terms, and c[i] mirrors b[i - 1].
    /// </summary>
    private void BuildTridiagonalMatrix(
      double[] c,
      double[] a,
      double[] b,
      double[] f,
      Vector2D[] A,
      Vector2D[] B,
      Vector2D[] dV)
    {
      var last = a.Length - 1;
      a[0] = A[0] % A[0] + B[last] % B[last];
      b[0] = A[0] % B[0];
      f[0] = -(dV[1] % A[0] + dV[0] % B[last]);
      for (var index = 1; index < last; ++index)
      {
        a[index] = A[index] % A[index] + B[index - 1] % B[index - 1];
        b[index] = A[index] % B[index];
        c[index] = b[index - 1];
        f[index] = -(dV[index + 1] % A[index] + dV[index] % B[index - 1]);
      }
      a[last] = A[last] % A[last] + B[last - 1] % B[last - 1];
      c[0] = b[last] = A[last] % B[last];
      c[last] = b[last - 1];
      f[last] = -(dV[0] % A[last] + dV[last] % B[last - 1]);
    }

    /// <summary>
    /// Builds the cyclic system for the new edge directions R. The diagonal is always 2. Each b[i]
    /// mixes the vector made from R[i + 1] with R[i + 2], c[i] equals b[i - 1], and c[0] takes
    /// b[length].
    /// </summary>
    private void BuildNewTridiagonalMatrix(
      double[] c,
      double[] a,
      double[] b,
      double[] f,
      Point[] points,
      Vector2D[] R)
    {
      var length = a.Length - 1;
      var edge = new Vector2D(0.0, 0.0);
      var normal = new Vector2D(-R[1].Y, R[1].X);
      var product = normal * R[2];
      a[0] = 2.0;
      b[0] = product;
      for (var index = 1; index <= length; ++index)
      {
        edge.X = points[index + 1].X - points[index].X;
        edge.Y = points[index + 1].Y - points[index].Y;
        // f[k] projects original edge k + 1 onto direction R[k + 1]. Edge 0 is handled after the
        // loop and lands in f[length].
        f[index - 1] = edge * R[index];
        c[index] = b[index - 1];
        normal.CreateNormal(R[index + 1]);
        product = normal * R[index + 2];
        a[index] = 2.0;
        b[index] = product;
      }
      edge.X = points[1].X - points[0].X;
      edge.Y = points[1].Y - points[0].Y;
      f[length] = edge * R[length + 1];
      c[0] = b[length];
    }

    /// <summary>
    /// Moves each vertex k + 1 by its unknown x[k] along R[k] and across the vector built from
    /// R[k]. shift carries the previous unknown, starting from x[last] so the first vertex sees the
    /// wrap-around value.
    /// </summary>
    private Point[] GetNewFinalApproximation(Point[] points, Vector2D[] R, double[] x)
    {
      var pointArray = new Point[x.Length + 1];
      var length = x.Length - 1;
      var shift = x[length];
      var normal = new Vector2D(0.0, 0.0);
      for (var index = 0; index <= length; ++index)
      {
        normal.CreateNormal(R[index]);
        shift += normal * R[index + 1] * x[index];
        var along = x[index] * (R[index] * R[index + 1]);
        var offset = normal * shift + R[index] * along;
        pointArray[index + 1] = new Point(points[index + 1].X + offset.X, points[index + 1].Y + offset.Y);
        shift = x[index];
      }
      // The closing point copies the last computed vertex.
      pointArray[0] = pointArray[x.Length];
      return pointArray;
    }

    /// <summary>
    /// Thomas forward sweep and back substitution. It ignores the corner entries c[0] and b[last].
    /// There is no pivoting, so a zero denominator yields infinities or NaN rather than an
    /// exception.
    /// </summary>
    private void TridiagonalMatrixSolve(double[] c, double[] a, double[] b, double[] f, double[] x)
    {
      var length = x.Length;
      var alpha = new double[length];
      var beta = new double[length];
      alpha[0] = -b[0] / a[0];
      beta[0] = f[0] / a[0];
      for (var index = 1; index < length; ++index)
      {
        var denominator = 1.0 / (a[index] + alpha[index - 1] * c[index]);
        alpha[index] = -b[index] * denominator;
        beta[index] = (f[index] - beta[index - 1] * c[index]) * denominator;
      }
      x[length - 1] = beta[length - 1];
      for (var index = length - 1; index > 0; --index)
        x[index - 1] = alpha[index - 1] * x[index] + beta[index - 1];
    }

    /// <summary>
    /// Serializes the points as X/Y doubles and has the geometry read them back with a count
    /// multiplied by sign, so orientation reaches Deserialize.
    /// </summary>
    private void PrepareResult(IXTGeometry polygon, Point[] points2, int sign)
    {
      using (var memoryStream = new MemoryStream())
      {
        using (var binaryWriter = new BinaryWriter(memoryStream))
        {
          var length = points2.Length;
          for (var index = 0; index < length; ++index)
          {
            binaryWriter.Write(points2[index].X);
            binaryWriter.Write(points2[index].Y);
          }
          using (var input = new MemoryStream(memoryStream.ToArray()))
          {
            using (var binaryReader = new BinaryReader(input))
            {
              polygon.Deserialize(binaryReader, length * sign);
              return;
            }
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds edge directions from the first original edge by turning through each fixed angle.
    /// All directions are then rotated by the mean angle error, weighted by squared edge length. An
    /// outer ring also records its corner directions, and a hole may rotate onto the nearest
    /// recorded one.
    /// </summary>
    private double[] GetNewDirections(
      double[] origDir,
      double[] fixedAngles,
      System.Collections.Generic.List<Point> points,
      int origSign,
      System.Collections.Generic.List<double> baseDirections)
    {
      int turnSign;
      if (origSign >= 0)
      {
        turnSign = 1;
        baseDirections.Clear();
      }
      else
        turnSign = -1;
      var source = new System.Collections.Generic.List<double>()
      {
        origDir[0]
      };
      var direction = source[0];
      var dx = points[1].X - points[0].X;
      var dy = points[1].Y - points[0].Y;
      var firstWeight = dx * dx + dy * dy;
      var totalWeight = firstWeight;
      var weightedDelta = 0.0;
      for (var index = 1; index < origDir.Length; ++index)
      {
        // For example, direction 0 with fixed angle π/2 and turnSign 1 gives -π/2, which wraps to
        // 3π/2.
        var next = direction - Math.PI + fixedAngles[index - 1] * (double) turnSign;
        if (next < 0.0)
          next += Two_PI;
        else if (next >= Two_PI)
          next -= Two_PI;
        direction = next;
        source.Add(next);
        // The error is wrapped into [-π, π] so a direction near 0 compared with one near 2π counts
        // as a small difference.
        var delta = origDir[index] - next;
        if (delta > Math.PI)
          delta -= Two_PI;
        else if (delta < -Math.PI)
          delta += Two_PI;
        var edgeX = points[index + 1].X - points[index].X;
        var edgeY = points[index + 1].Y - points[index].Y;
        var weight = edgeX * edgeX + edgeY * edgeY;
        totalWeight += weight;
        weightedDelta += delta * weight;
      }
      // The first edge adds weight but no error, because its new direction equals the original.
      var shift = weightedDelta / totalWeight;
      for (var index = 0; index < source.Count; ++index)
        source[index] += shift;
      if (origSign > 0)
      {
        for (var index = 0; index < source.Count; ++index)
        {
          var fixedAngle = fixedAngles[index];
          if (fixedAngle == PolygonOrthogonalization.Half_PI ||
              fixedAngle == PolygonOrthogonalization.OneAndHalf_PI)
          {
            var reduced = source[index];
            // Reduces the direction to [0, π/2), so perpendicular edges share one value.
            for (; reduced >= PolygonOrthogonalization.Half_PI; reduced -= PolygonOrthogonalization.Half_PI)
            {
            }
            while (reduced < 0.0)
              reduced += PolygonOrthogonalization.Half_PI;
            baseDirections.Add(reduced);
          }
        }
        baseDirections.Sort();
        return source.ToArray();
      }
      // Without recorded outer directions, or when origSign is 0, no alignment is done.
      var baseCount = baseDirections.Count();
      if (origSign == 0 || baseCount == 0)
        return source.ToArray();
      var bestDelta = 1000000.0;
      var bestSign = 0;
      for (var index1 = 0; index1 < source.Count; ++index1)
      {
        var fixedAngle = fixedAngles[index1];
        if (fixedAngle == PolygonOrthogonalization.Half_PI ||
            fixedAngle == PolygonOrthogonalization.OneAndHalf_PI)
        {
          var reduced = source[index1];
          for (; reduced >= PolygonOrthogonalization.Half_PI; reduced -= PolygonOrthogonalization.Half_PI)
          {
          }
          while (reduced < 0.0)
            reduced += PolygonOrthogonalization.Half_PI;
          var found = baseDirections.BinarySearch(reduced);
          // An exact match stops the search with no rotation.
          if (found >= 0)
          {
            bestSign = 0;
            break;
          }
          var insertAt = ~found;
          double below;
          if (insertAt >= 1)
            below = reduced - baseDirections[insertAt - 1];
          else
            below = reduced - baseDirections[baseCount - 1] + PolygonOrthogonalization.Half_PI;
          double above;
          if (insertAt < baseCount)
            above = baseDirections[insertAt] - reduced;
          else
            above = baseDirections[0] - reduced + PolygonOrthogonalization.Half_PI;
          // bestSign 1 means the nearer recorded value lies above, so adding bestDelta moves onto
          // it. -1 means it lies below.
          if (above < below)
          {
            if (bestDelta > (double) above)
            {
              bestDelta = above;
              bestSign = 1;
            }
          }
          else if (bestDelta > (double) below)
          {
            bestDelta = below;
            bestSign = -1;
          }
        }
      }
      // A rotation larger than _maxDelta is not applied.
      if (bestSign != 0 && bestDelta <= this._maxDelta)
      {
        var correction = bestDelta * (double) bestSign;
        for (var index = 0; index < source.Count; ++index)
          source[index] += correction;
      }
      return source.ToArray();
    }

    /// <summary>
    /// Snaps each angle to π/2, 3π/2 or π when it lies within _maxDelta. excess sums each original
    /// minus its snapped value, and that excess is spread over the angles left free so the total
    /// angle is kept. Returns null when nothing snaps, or when everything snaps but the excess
    /// exceeds 1E-09.
    /// </summary>
    private double[] GetFixedAngles(double[] angles)
    {
      var excess = 0.0;
      var fixedCount = 0;
      var result = new double[angles.Length];
      for (var index = 0; index < angles.Length; ++index)
      {
        result[index] = 0.0;
        // An angle of exactly zero is stored as 1E-06, and the difference enters excess.
        if (angles[index] == 0.0)
        {
          result[index] = 1E-06;
          excess -= 1E-06;
          ++fixedCount;
        }
        else
        {
          var rightDeviation = angles[index] - PolygonOrthogonalization.Half_PI;
          if (Math.Abs(rightDeviation) <= this._maxDelta)
          {
            result[index] = PolygonOrthogonalization.Half_PI;
            excess += rightDeviation;
            ++fixedCount;
          }
          else
          {
            var reflexDeviation = angles[index] - PolygonOrthogonalization.OneAndHalf_PI;
            if (Math.Abs(reflexDeviation) <= this._maxDelta)
            {
              result[index] = PolygonOrthogonalization.OneAndHalf_PI;
              excess += reflexDeviation;
              ++fixedCount;
            }
            else
            {
              var straightDeviation = angles[index] - Math.PI;
              if (Math.Abs(straightDeviation) <= this._maxDelta)
              {
                // A run of consecutive near-straight angles is snapped to π only while its running
                // deviation stays within _maxDelta. If the running deviation goes outside it, the
                // whole run stays free.
                var balanced = true;
                var runSum = straightDeviation;
                var runEnd = index + 1;
                for (; runEnd < angles.Length; ++runEnd)
                {
                  var runDeviation = angles[runEnd] - Math.PI;
                  if (Math.Abs(runDeviation) <= this._maxDelta)
                  {
                    runSum += runDeviation;
                    if (Math.Abs(runSum) <= this._maxDelta)
                      continue;
                    balanced = false;
                    break;
                  }
                  break;
                }
                if (balanced)
                {
                  for (; index < runEnd; ++index)
                  {
                    result[index] = Math.PI;
                    ++fixedCount;
                  }
                  excess += runSum;
                }
                // Moves past the run so the outer loop resumes at its first non-straight angle.
                index = runEnd - 1;
              }
            }
          }
        }
      }
      if (fixedCount == 0)
        return null;
      var previousCount = 0;
      var correction = 0.0;
      // Repeats until a pass fixes nothing new, because each newly fixed angle changes excess and
      // so the correction.
      while (previousCount != fixedCount)
      {
        previousCount = fixedCount;
        if (fixedCount == result.Length)
        {
          if (Math.Abs(excess) > 1E-09)
            return null;
        }
        else
        {
          // For example, excess 0.003 with two free angles adds 0.0015 to each.
          correction = excess / (double) (angles.Length - fixedCount);
          for (var index = 0; index < angles.Length; ++index)
          {
            if (result[index] == 0.0)
            {
              var corrected = angles[index] + correction;
              // A correction that would carry a free angle across π snaps it to π instead, and its
              // deviation joins excess.
              if (angles[index] <= Math.PI && corrected > Math.PI)
              {
                result[index] = Math.PI;
                var deviation = angles[index] - Math.PI;
                excess += deviation;
                ++fixedCount;
              }
              else if (angles[index] >= Math.PI && corrected < Math.PI)
              {
                result[index] = Math.PI;
                var deviation = angles[index] - Math.PI;
                excess += deviation;
                ++fixedCount;
              }
              else if (corrected > Two_PI)
              {
                result[index] = angles[index];
                ++fixedCount;
              }
              else if (corrected < 0.0)
              {
                result[index] = angles[index];
                ++fixedCount;
              }
            }
          }
        }
      }
      // The correction from the last pass is applied to the angles still free.
      for (var index = 0; index < angles.Length; ++index)
      {
        if (result[index] == 0.0)
          result[index] = angles[index] + correction;
      }
      return result;
    }
  }
}
