/*
 * Produces random points for a tool, either spread uniformly over an extent or drawn inside a
 * polyline by rejection sampling, and reports percent progress as points are produced. A mode
 * switch decides which of two factories creates the generator. Settings must be set through
 * SetContext before Export is enumerated, because Export reads the geometry, extent and point
 * count from them. Points are yielded lazily, so sampling and progress reports happen only as the
 * caller iterates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class Size2D
  {
    private double width, height;

    public double Width { get => width; set => width = value; }
    public double Height { get => height; set => height = value; }
  }

  internal static class ArrayRotation
  {
    /// <summary>
    /// Moves every element one slot toward the start and puts the old first element last, so
    /// [a,b,c] becomes [b,c,a]. Array.Copy handles the overlapping ranges correctly, and an empty
    /// array throws at the first index.
    /// </summary>
    public static void RotateLeft<T>(T[] array)
    {
      T first = array[0];
      Array.Copy(array, 1, array, 0, array.Length - 1);
      array[array.Length - 1] = first;
    }
  }

  internal sealed class Vector2
  {
    private double xCoord, yCoord;

    public Vector2(double x = 0, double y = 0)
    {
      xCoord = x; yCoord = y;
    }

    public double X { get => xCoord; set => xCoord = value; }
    public double Y { get => yCoord; set => yCoord = value; }

    /// <summary>
    /// Rotates w by 90 degrees counterclockwise, so (1,0) gives (0,1).
    /// </summary>
    public void AssignPerpendicular(Vector2 w) { X = -w.Y; Y = w.X; }

    public double Length() { return Math.Sqrt(X*X + Y*Y); }

    // Scaling
    public static Vector2
      operator * (Vector2 v, double k) { return new Vector2(v.X * k, 
                                                  v.Y * k); }
    // Scaling
    public static Vector2
      operator / (Vector2 v, double k) { return new Vector2(v.X / k, 
                                                  v.Y / k); }
    // Adding
    public static Vector2
      operator + (Vector2 v1, Vector2 v2) { return new Vector2(v1.X + v2.X, 
                                                v1.Y + v2.Y); }
    // Substracting
    public static Vector2
      operator - (Vector2 v1, Vector2 v2) { return new Vector2(v1.X - v2.X, 
                                                v1.Y - v2.Y); }
    // Dot product.
    public static double
      operator % (Vector2 v1, Vector2 v2) { return v1.X * v2.X 
                                       + v1.Y * v2.Y; }
    // Cross product.
    public static double
      operator * (Vector2 v1, Vector2 v2) { return v1.X * v2.Y 
                                       - v1.Y * v2.X; }

    /// <summary>
    /// Returns radians in 0 to pi, taking the cosine as the dot product over the product of the
    /// lengths. A zero-length vector gives NaN.
    /// </summary>
    public static double AngleBetween(Vector2 v1, Vector2 v2)
    {
      return Math.Acos((v1.X * v2.X 
        + v1.Y * v2.Y) / (v1.Length() * v2.Length()));
    }
  }

  internal abstract class FeatureGenerator : IExporter
  {
    protected readonly Random random;
    /// <summary>
    /// Null until SetContext runs, and Export dereferences it without a check.
    /// </summary>
    protected CurveSettings context;

    public FeatureGenerator(int? seed)
    {
      // A given seed repeats the same point sequence. Without one, the generator is seeded from
      // the millisecond part of the current time.
      int? k = seed; random = new Random(k.HasValue ? k.Value 
                                              : DateTime.Now.Millisecond);
    }

    public abstract IEnumerable<Point>
      Export(ProgressNotifier progress = null);

    public void SetContext(CurveSettings settings)
      { context = settings; }
  }

  internal sealed class StrategyFactory
  {
    private Switch mode;
    public StrategyFactory(Switch value) { mode = value; }

    public IExporter Create(int? seed)
    {
      // Only Switch.uniform goes to SingleSourceFactory; every other value falls to
      // MultiSourceFactory.
      switch (mode)
      {
        case Switch.uniform:
          return SingleSourceFactory.Create(seed);
        default:
          return MultiSourceFactory.Create(seed);
      }
    }
  }

  internal sealed class PolylineGenerator : FeatureGenerator
  {
    public PolylineGenerator(int? seed) : base(seed) { }

    public override IEnumerable<Point>
      Export(ProgressNotifier progress = null)
    {
      NativeGeometry g = context.Target;
      Envelope2 e = context.Source;
      long count = context.StepCount;

      // A polyline takes priority over the extent. The attempt budget is three times the requested
      // count, so asking for 100 points allows at most 300 draws and may return fewer.
      if (g is PolylineGeometry polyline)
        return SamplePolyline(polyline, count * 3, count, progress);

      // With neither a polyline nor an extent, nothing is produced.
      if (e != null) return SampleExtent(e, count, progress);
      else return Enumerable.Empty<Point>();
    }

    private IEnumerable<Point> SampleExtent(Envelope2 extent,
                                 long numOfVertex,
                                 ProgressNotifier progress = null)
    {
      double
        xMin = extent.MinX,
        xMax = extent.MaxX,
        yMin = extent.MinY,
        yMax = extent.MaxY;

      for (int i = 0; i < numOfVertex; ++i)
      {
        double x = RandomRange.Between
          (random.NextDouble(), xMin, xMax),
          y = RandomRange.Between
            (random.NextDouble(), yMin, yMax);

        yield return new Point(x, y);

        // Reports the percent done after each point, e.g. the 3rd of 8 gives 37.5, which
        // Convert.ToInt64 rounds to 38. The report runs only when the caller asks for the next
        // item.
        if (progress != null) progress.Report
          (Convert.ToInt64((i + 1) * 100d / numOfVertex));
      }
      yield break;
    }

    private IEnumerable<Point> SamplePolyline(PolylineGeometry polyline,
                                 long maxAttempts,
                                 long count,
                                 ProgressNotifier progress = null)
    {
      // Candidates come from the context's extent, not from the polyline's own bounds.
      Envelope2 extent = context.Source;
      double xMin = extent.MinX,
        xMax = extent.MaxX,
        yMin = extent.MinY,
        yMax = extent.MaxY;

      // i counts accepted points and j counts draws, and the loop ends at whichever limit is
      // reached first.
      for (int i = 0, j = 0; i < count && j < maxAttempts; ++j)
      {
        double x = RandomRange.Between
          (random.NextDouble(), xMin, xMax),
          y = RandomRange.Between
            (random.NextDouble(), yMin, yMax);

        Point v = new Point(x, y);
        // A rejected candidate uses up an attempt without advancing i.
        if (!v.IsInside(polyline, false))
        {
          continue;
        }

        ++i;
        yield return v;

        // Progress is measured against count, not attempts, so it stays below 100 when attempts
        // run out.
        double k = i * 100d / count;
        if (progress != null)
          progress.Report(Convert.ToInt64(k));
      }
      yield break;
    }
  }
} // End of namespace
