/*
 * Creates an output point feature class and fills it with random sample points. RunSamplingAsync
 * validates the settings, deletes an existing output, creates a new point class and opens it. It
 * then runs the subclass's ProcessFeatureClass on the QueuedTask, re-adds the output layer to the
 * map and saves edits this run started. Subclasses write points through SampleArea, which pairs
 * GeneratePoints with WritePoints. One lazily built Random and one SpatialFilterSet are shared by
 * every sampling call on an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.RandomSamplingPoints;
using SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints;
using AlgorithmGeometry = SoldeVik.Algorithms.Core.Geometry;
using AlgorithmRandomization = SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints.RandomizationType;
using RandomizationType = SoldeVik.TelroDor.RandomizationType;

namespace SoldeVik.TelroDor.Internal
{
  internal abstract class RandomSamplingToolBase
  {
    /// <summary>
    /// Created on first use by RandomSource and then reused, so successive draws continue one
    /// sequence instead of reseeding.
    /// </summary>
    private Random _random;
    /// <summary>
    /// Number of generate-and-write rounds SampleArea runs before it accepts writing fewer points
    /// than requested.
    /// </summary>
    internal const int MaxSampleAttempts = 3;
    protected RandomSamplingSettings toolParameters;
    /// <summary>
    /// Built on first use by PointSampler from the settings' layers, selection flag and extent;
    /// WritePoints uses it to reject points.
    /// </summary>
    private SpatialFilterSet _pointSampler;
    private FeatureClass _outputFeatureClass;
    private string _outputPath;

    /// <summary>
    /// Called once by RunSamplingAsync inside QueuedTask.Run, after the output class has been
    /// created and opened; it is expected to write the sample points.
    /// </summary>
    protected abstract void ProcessFeatureClass(FeatureClass featureClass, ICancelTracker cancelTracker);

    protected RandomSamplingToolBase(RandomSamplingSettings settings)
    {
      toolParameters = settings;
    }

    /// <summary>
    /// The seed is the millisecond part of the current time, so it lies in 0..999.
    /// </summary>
    protected Random RandomSource => _random
      ?? (_random = new Random(DateTime.Now.Millisecond));

    /// <summary>
    /// Returns an index whose flag is 0, drawn at random from the first zero flag onward, or -1
    /// when no flag is 0. For example, with flags {1,0,1,0,1}, first is 1 and Next(1,4) yields
    /// 1..3, and draws repeat until 1 or 3 comes up.
    /// </summary>
    protected int PickRandomNonZeroIndex(int[] flags)
    {
      var first = Array.FindIndex(flags, flag => flag == 0);
      if (first < 0)
        return first; // no free flag found
      var start = RandomSource.Next(first, flags.Length - 1);
      while (flags[start] != 0)
        start = RandomSource.Next(first, flags.Length - 1);
      return start;
    }

    /// <summary>
    /// A randomization level of 0 gives the cell centre, for example (5,10) for a cell spanning
    /// 0..10 by 0..20. An Inside cell gets a random point from its extent, and a Partial cell draws
    /// repeatedly until the point meets the study area. Any other state returns null.
    /// </summary>
    protected MapPoint GenerateRandomPoint(SampleCell cell, Envelope studyAreaExtent, SpatialReference sr)
    {
      double xmin = cell.Extent.XMin;
      double ymin = cell.Extent.YMin;
      double xmax = cell.Extent.XMax;
      double ymax = cell.Extent.YMax;
      if (toolParameters.RandomizationLevel == 0d)
        return MapPointBuilderEx.CreateMapPoint((xmin + xmax) / 2d, (ymin + ymax) / 2d, sr);
      FilterMode mode = cell.State;
      if (mode == FilterMode.Inside)
      {
        // Each coordinate interpolates its own random fraction between the cell's bounds.
        var x = Interpolator.Lerp(RandomSource.NextDouble(), xmin, xmax);
        var y = Interpolator.Lerp(RandomSource.NextDouble(), ymin, ymax);
        return MapPointBuilderEx.CreateMapPoint(x, y, sr);
      }
      // Only Inside and Partial cells produce points, so callers must handle a null result.
      if (mode != FilterMode.Partial)
        return null;
      MapPoint point;
      // A partial cell lies only partly in the study area, so draws repeat until a point is not
      // disjoint from studyAreaExtent.
      do
      {
        var x = Interpolator.Lerp(RandomSource.NextDouble(), xmin, xmax);
        var y = Interpolator.Lerp(RandomSource.NextDouble(), ymin, ymax);
        point = MapPointBuilderEx.CreateMapPoint(x, y, sr);
      }
      while (GeometryEngine.Instance.Disjoint(studyAreaExtent, point));
      return point;
    }

    protected SpatialFilterSet PointSampler => _pointSampler
      ?? (_pointSampler = new SpatialFilterSet(toolParameters.Layers, toolParameters.UseSelectedExcludedFeatures, toolParameters.Extent));

    public FeatureClass OutputFeatureClass
    {
      get => _outputFeatureClass;
      private set => _outputFeatureClass = value;
    }

    public string OutputPath
    {
      get => _outputPath;
      protected set => _outputPath = value;
    }

    /// <summary>
    /// Creates the output point feature class, fills it with random sample points and adds it to the map
    /// </summary>
    public async Task RunSamplingAsync(ICancelTracker cancelTracker)
    {
      // Validation throws before anything is written. An existing output is deleted before it is
      // recreated, because creation happens under the same name.
      ValidateParameters();
      if (await ValidateOutputAsync(cancelTracker))
        await RunGeoprocessToolAsync(cancelTracker);
      // The path returned by creation is the one opened, processed and added to the map below.
      OutputPath = await QueuedTask.Run(() => ResolveOutputNameAsync(cancelTracker), TaskCreationOptions.None);
      ThrowIfCancelled(cancelTracker);
      // Captured before any rows are written, so the final save runs only when this run turned a
      // clean project into an edited one.
      bool hadEdits = Project.Current.HasEdits;
      OutputFeatureClass = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(OutputPath);
      if (OutputFeatureClass == null)
        Log.Error(string.Concat(StringResourceDecoder.Decrypt("", 58094), OutputPath, StringResourceDecoder.Decrypt("", 61348)));
      // Progress is set to 10 once the output exists; ProcessFeatureClass reports the rest.
      cancelTracker.SetPosition(10L);
      ThrowIfCancelled(cancelTracker);
      cancelTracker.Message = Properties.Resources.GeneratingRandomPoints;
      await QueuedTask.Run(() => ProcessFeatureClass(OutputFeatureClass, cancelTracker));
      // A layer already showing this feature class is removed first, so the map gets one fresh
      // layer for the recreated output.
      if (await QueuedTask.Run(() => MapHelpers.IsLayerInMap(OutputFeatureClass), TaskCreationOptions.None))
        await MapHelpers.RemoveLayersAsync(OutputPath);
      await MapHelpers.AddLayerAsync(OutputPath, null);
      if (!hadEdits && Project.Current.HasEdits)
        await Project.Current.SaveEditsAsync();
    }

    public virtual void ValidateParameters()
    {
      // A null name throws ArgumentException, while a blank or whitespace-only name throws
      // InvalidOperationException.
      if (toolParameters.OutputFeatureClassName == null)
        throw new ArgumentException($"Tool.ErrorMsgs.NoOutputFeatureClass");
      if (toolParameters.OutputFeatureClassName.Trim().Length == 0)
        throw new InvalidOperationException($"Tool.ErrorMsgs.NoOutputFeatureClass");
      if (!Enum.IsDefined(typeof(PointNumberUnits), toolParameters.NumberUnits))
        throw new ArgumentException($"Tool.ErrorMsgs.needUnitsType", StringResourceDecoder.Decrypt("", 62956));
      // The output class cannot be created without a spatial reference, so every fallback in
      // GetSpatialReference must fail for this to throw.
      if (GetSpatialReference() == null)
        throw new ArgumentException($"Tool.ErrorMsgs.needSpatialRef");
      if (!Enum.IsDefined(typeof(Units), toolParameters.DistanceUnits))
        throw new ArgumentException($"Tool.ErrorMsgs.needStudyAreaUnits", StringResourceDecoder.Decrypt("", 60365));
    }

    protected virtual Task<bool> ValidateOutputAsync(ICancelTracker cancelTracker)
    {
      // Returns true when the output already exists, which makes RunSamplingAsync delete it.
      return QueuedTask.Run(() => OutputExists(), TaskCreationOptions.None);
    }

    /// <summary>Deletes an existing output dataset</summary>
    protected virtual async Task RunGeoprocessToolAsync(ICancelTracker cancelTracker)
    {
      if (cancelTracker != null)
        cancelTracker.Message = Properties.Resources.DeletingExistingOutput;
      string workspace = toolParameters.OutputWorkspace;
      string featureDatasetName = toolParameters.DatasetName;
      string outputName = toolParameters.OutputFeatureClassName;
      // The path is workspace/name, or workspace/dataset/name when a feature dataset is set.
      string outputPath = string.IsNullOrEmpty(featureDatasetName)
        ? Path.Combine(workspace, outputName)
        : Path.Combine(workspace, featureDatasetName, outputName);
      IGPResult result = await GeoprocessingHelpers.DeleteAsync(outputPath, null);
      GeoprocessingHelpers.LogResult(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
      // A second delete is tried only when the first failed with a warning whose error code is
      // 110; every other outcome ends here.
      if (!result.IsFailed || !result.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110))
        return;
      // The retry applies only to plain file-system folders, not datastore paths or folders that
      // do not exist.
      if (await DatasetUtilities.IsDatastorePathAsync(workspace) || !Directory.Exists(workspace))
        return;
      // The retry path gets a fixed extension. A name without one has it set, and a name with a
      // different extension has the separator and extension appended, with the separator skipped
      // when the path already ends in '.'.
      string extension = Path.GetExtension(outputName);
      if (string.IsNullOrEmpty(extension))
      {
        outputPath = Path.ChangeExtension(outputPath, StringResourceDecoder.Decrypt("", 60153));
      }
      else if (!extension.Equals(StringResourceDecoder.Decrypt("", 60153)))
      {
        string separator = outputPath[outputPath.Length - 1] == '.' ? string.Empty : StringResourceDecoder.Decrypt("", 61626);
        outputPath = string.Concat(outputPath, separator, StringResourceDecoder.Decrypt("", 60153));
      }
      result = await GeoprocessingHelpers.DeleteAsync(outputPath, null);
      GeoprocessingHelpers.LogResult(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
    }

    /// <summary>Creates the output point feature class and returns its path</summary>
    protected virtual async Task<string> ResolveOutputNameAsync(ICancelTracker cancelTracker)
    {
      if (cancelTracker != null)
        cancelTracker.Message = Properties.Resources.CreatingOutput;
      string workspace = toolParameters.OutputWorkspace;
      // Trimmed so surrounding spaces never reach the dataset name; ValidateParameters has already
      // rejected a blank name.
      string outputName = toolParameters.OutputFeatureClassName.Trim();
      if (!string.IsNullOrEmpty(toolParameters.DatasetName))
        workspace = Path.Combine(workspace, toolParameters.DatasetName);
      // The class is created as points in the same spatial reference that ValidateParameters
      // checked.
      var result = await DatasetCreator.CreateFeatureClassAsync(workspace, outputName, GeometryType.Point, GetSpatialReference(), null, false, false, null, null, cancelTracker);
      return result.OutputPath;
    }

    /// <summary>
    /// Tried in order: feature dataset, study-area feature class, non-empty extent, then the first
    /// layer. Null means none of them supplies a reference.
    /// </summary>
    private SpatialReference GetSpatialReference()
    {
      FeatureDataset featureDataset = toolParameters.Dataset;
      if (featureDataset != null)
        return featureDataset.GetDefinition().GetSpatialReference();
      FeatureSource studyArea = toolParameters.FeatureClass;
      if (studyArea != null)
      {
        SpatialReference reference = studyArea.SpatialReference;
        if (reference != null)
          return reference;
      }
      Envelope extent = toolParameters.Extent;
      if (!extent.IsEmpty)
        return extent.SpatialReference;
      IReadOnlyList<FeatureSource> sources = toolParameters.Layers;
      FeatureSource firstSource = sources == null ? null : sources.FirstOrDefault();
      if (firstSource != null)
      {
        SpatialReference reference = firstSource.SpatialReference;
        if (reference != null)
          return reference;
      }
      return null;
    }

    /// <summary>
    /// A non-empty geometry gives a spatially ordered Intersects filter; an empty one gives a plain
    /// filter that matches every row.
    /// </summary>
    protected QueryFilter BuildQueryFilter(Geometry geometry)
    {
      if (!geometry.IsEmpty)
      {
        var filter = new SpatialQueryFilter();
        filter.FilterGeometry = geometry;
        filter.SearchOrder = SearchOrder.Spatial;
        filter.SpatialRelationship = SpatialRelationship.Intersects;
        return filter;
      }
      return new QueryFilter();
    }

    /// <summary>
    /// Only the 2D coordinate and spatial reference are copied, so any Z or M value is dropped.
    /// </summary>
    protected internal static MapPoint CopyMapPoint(MapPoint point)
    {
      if (point == null)
        return null;
      return MapPointBuilderEx.CreateMapPoint(point.Coordinate2D, point.SpatialReference);
    }

    protected internal static void ThrowIfCancelled(ICancelTracker cancelTracker)
    {
      cancelTracker.ThrowIfCancellationRequested();
    }

    private bool OutputExists()
    {
      // Looks the output up by name in the output workspace.
      return DatasetUtilities.DatasetExists(toolParameters.OutputWorkspace, toolParameters.OutputFeatureClassName);
    }

    /// <summary>A minimum distance between sample points (in the tool's distance units) in the units of the spatial reference (0 when none).</summary>
    protected double GetMinDistance(double distance, SpatialReference sr)
    {
      // Returning 0 turns off the spacing check in WritePoints.
      if (distance <= 0d || sr == null)
        return 0d;
      return GeometryHelpers.ConvertDistance(distance, UnitCatalog.ToUnit(toolParameters.DistanceUnits), sr.Unit);
    }

    /// <summary>
    /// Writes up to count sample points of the area (the envelope, or the polygon within it) made by the part's point generators:
    /// a point in an excluded feature or nearer than the minimum distance to a point written is dropped and made again (MaxSampleAttempts rounds).
    /// </summary>
    protected long SampleArea(FeatureClass featureClass, Envelope extent, Polygon polygon, long count, double minDistance, List<MapPoint> written, ICancelTracker cancelTracker)
    {
      // Each round asks for only the shortfall. For example, with count 100 and 80 written in
      // round one, round two generates 20, and the loop stops after three rounds or once the total
      // reaches the count.
      long total = 0;
      for (int attempt = 0; attempt < MaxSampleAttempts && total < count; attempt++)
        total += WritePoints(featureClass, GeneratePoints(extent, polygon, count - total, cancelTracker), minDistance, count - total, written, cancelTracker);
      return total;
    }

    /// <summary>The points of the part's pseudo- or quasi-random generator over the envelope (or the polygon within it), in the envelope's spatial reference.</summary>
    protected IEnumerable<MapPoint> GeneratePoints(Envelope extent, Polygon polygon, long count, ICancelTracker cancelTracker)
    {
      // Settings with anything other than QUASI_RANDOM use the pseudo-random generator. Seeding it
      // from RandomSource makes each call produce a different sequence.
      var method = toolParameters.Randomization == RandomizationType.QUASI_RANDOM ? AlgorithmRandomization.QUASI_RANDOM : AlgorithmRandomization.PSEUDO_RANDOM;
      IPointsGenerator generator = new PointsGeneratorFactory(method).GetPointsGenerator(RandomSource.Next());
      // Each polygon part passes its segments' start points as vertices. The level goes from
      // percent to fraction (50 becomes 0.5), and the tolerance falls back to 0 when there is no
      // spatial reference.
      generator.Initialize(new RandomPointsGeneratorParameters
      {
        ConstrainingExtent = new AlgorithmGeometry.Envelope(extent.XMin, extent.XMax, extent.YMin, extent.YMax),
        Geometry = polygon == null ? null : new AlgorithmGeometry.Polygon(polygon.Parts.Select(part => part.Select(s => new AlgorithmGeometry.Point(s.StartPoint.X, s.StartPoint.Y)).ToArray()).ToArray()),
        RandomizationLevel = toolParameters.RandomizationLevel / 100d,
        PointNumberValue = count,
        Tolerance = extent.SpatialReference?.XYTolerance ?? 0d
      });
      // The iterator is lazy, so points are generated only as WritePoints pulls them. The progress
      // callback returns false once cancellation is requested, and ThrowIfCancelled then throws.
      foreach (AlgorithmGeometry.Point point in generator.Generate(percents => cancelTracker == null || !cancelTracker.IsCancellationRequested))
      {
        ThrowIfCancelled(cancelTracker);
        yield return MapPointBuilderEx.CreateMapPoint(point.X, point.Y, extent.SpatialReference);
      }
    }

    /// <summary>Inserts the points outside the excluded features and at the minimum distance from those written (up to count); returns how many it wrote.</summary>
    protected long WritePoints(FeatureClass featureClass, IEnumerable<MapPoint> points, double minDistance, long count, List<MapPoint> written, ICancelTracker cancelTracker)
    {
      // The shape field index is looked up once and reused for every row buffer.
      int shapeIndex = featureClass.GetDefinition().FindField(featureClass.GetDefinition().GetShapeField());
      long total = 0;
      foreach (MapPoint point in points)
      {
        // Breaking here also stops the lazy generator, so no surplus points are computed.
        if (total >= count)
          break;
        if (!PointSampler.Matches(point))
          continue;
        // Compares squared planar distances against every point written so far, avoiding a square
        // root. With minDistance 2, a point 1 unit away in x and y gives 2 < 4 and is rejected.
        if (minDistance > 0d && written.Any(other => (other.X - point.X) * (other.X - point.X) + (other.Y - point.Y) * (other.Y - point.Y) < minDistance * minDistance))
          continue;
        using (RowBuffer buffer = featureClass.CreateRowBuffer())
        {
          buffer[shapeIndex] = point;
          // The row is disposed at once; only its insertion matters.
          featureClass.CreateRow(buffer).Dispose();
        }
        // The caller's list is shared across rounds and calls, so spacing holds between points
        // written in different rounds and areas.
        written.Add(point);
        total++;
      }
      return total;
    }
  }
}
