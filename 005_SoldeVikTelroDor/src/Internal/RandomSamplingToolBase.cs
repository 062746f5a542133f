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

namespace SoldeVik.TelroDor.Internal
{
  internal abstract class RandomSamplingToolBase
  {
    private Random _random;
    internal const int MaxSampleAttempts = 3;
    protected RandomSamplingSettings toolParameters;
    private SpatialFilterSet _pointSampler;
    private FeatureClass _outputFeatureClass;
    private string _outputPath;

    protected abstract void ProcessFeatureClass(FeatureClass featureClass, ICancelTracker cancelTracker);

    protected RandomSamplingToolBase(RandomSamplingSettings settings)
    {
      toolParameters = settings;
    }

    protected Random RandomSource => _random
      ?? (_random = new Random(DateTime.Now.Millisecond));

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

    protected MapPoint GenerateRandomPoint(SampleCell cell, Envelope studyAreaExtent, SpatialReference sr)
    {
      double xmin = cell.Extent.XMin;
      double ymin = cell.Extent.YMin;
      double xmax = cell.Extent.XMax;
      double ymax = cell.Extent.YMax;
      if (toolParameters.Randomness == 0d)
        return MapPointBuilderEx.CreateMapPoint((xmin + xmax) / 2d, (ymin + ymax) / 2d, sr);
      FilterMode mode = cell.State;
      if (mode == FilterMode.Inside)
      {
        var x = MathEx.Lerp(xmin, xmax, RandomSource.NextDouble());
        var y = MathEx.Lerp(ymin, ymax, RandomSource.NextDouble());
        return MapPointBuilderEx.CreateMapPoint(x, y, sr);
      }
      if (mode != FilterMode.Partial)
        return null;
      MapPoint point;
      do
      {
        var x = MathEx.Lerp(xmin, xmax, RandomSource.NextDouble());
        var y = MathEx.Lerp(ymin, ymax, RandomSource.NextDouble());
        point = MapPointBuilderEx.CreateMapPoint(x, y, sr);
      }
      while (GeometryEngine.Instance.Disjoint(studyAreaExtent, point));
      return point;
    }

    protected SpatialFilterSet PointSampler => _pointSampler
      ?? (_pointSampler = new SpatialFilterSet(toolParameters.Sources, toolParameters.Filters, toolParameters.Extent));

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
      ValidateParameters();
      if (await ValidateOutputAsync(cancelTracker))
        await RunGeoprocessToolAsync(cancelTracker);
      OutputPath = await QueuedTask.Run(() => ResolveOutputNameAsync(cancelTracker), TaskCreationOptions.None);
      ThrowIfCancelled(cancelTracker);
      bool hadEdits = Project.Current.HasEdits;
      OutputFeatureClass = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(OutputPath);
      if (OutputFeatureClass == null)
        Log.Error(string.Concat(StringResourceDecoder.Decrypt("", 58094), OutputPath, StringResourceDecoder.Decrypt("", 61348)));
      cancelTracker.SetPosition(10L);
      ThrowIfCancelled(cancelTracker);
      cancelTracker.Message = Properties.Resources.GeneratingRandomPoints;
      ProcessFeatureClass(OutputFeatureClass, cancelTracker);
      if (await QueuedTask.Run(() => MapHelpers.IsLayerInMap(OutputFeatureClass), TaskCreationOptions.None))
        await MapHelpers.RemoveLayersAsync(OutputPath);
      await MapHelpers.AddLayerAsync(OutputPath, null);
      if (!hadEdits && Project.Current.HasEdits)
        await Project.Current.SaveEditsAsync();
    }

    public virtual void ValidateParameters()
    {
      if (toolParameters.OutputFeatureClassName == null)
        throw new ArgumentException($"Tool.ErrorMsgs.NoOutputFeatureClass");
      if (toolParameters.OutputFeatureClassName.Trim().Length == 0)
        throw new InvalidOperationException($"Tool.ErrorMsgs.NoOutputFeatureClass");
      if (!Enum.IsDefined(typeof(PointNumberUnits), toolParameters.PointNumberUnits))
        throw new ArgumentException($"Tool.ErrorMsgs.needUnitsType", StringResourceDecoder.Decrypt("", 62956));
      if (GetSpatialReference() == null)
        throw new ArgumentException($"Tool.ErrorMsgs.needSpatialRef");
      if (!Enum.IsDefined(typeof(Units), toolParameters.DistanceUnits))
        throw new ArgumentException($"Tool.ErrorMsgs.needStudyAreaUnits", StringResourceDecoder.Decrypt("", 60365));
    }

    protected virtual Task<bool> ValidateOutputAsync(ICancelTracker cancelTracker)
    {
      return QueuedTask.Run(() => OutputExists(), TaskCreationOptions.None);
    }

    /// <summary>Deletes an existing output dataset</summary>
    protected virtual async Task RunGeoprocessToolAsync(ICancelTracker cancelTracker)
    {
      if (cancelTracker != null)
        cancelTracker.Message = Properties.Resources.DeletingExistingOutput;
      string workspace = toolParameters.OutputWorkspace;
      string featureDatasetName = toolParameters.OutputFeatureDatasetName;
      string outputName = toolParameters.OutputFeatureClassName;
      string outputPath = string.IsNullOrEmpty(featureDatasetName)
        ? Path.Combine(workspace, outputName)
        : Path.Combine(workspace, featureDatasetName, outputName);
      IGPResult result = await GeoprocessingHelpers.DeleteAsync(outputPath, null);
      GeoprocessingHelpers.ShowMessages(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
      if (!result.IsFailed || !result.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110))
        return;
      if (await DatasetUtilities.IsGeodatabaseAsync(workspace) || !Directory.Exists(workspace))
        return;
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
      GeoprocessingHelpers.ShowMessages(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
    }

    /// <summary>Creates the output point feature class and returns its path</summary>
    protected virtual async Task<string> ResolveOutputNameAsync(ICancelTracker cancelTracker)
    {
      if (cancelTracker != null)
        cancelTracker.Message = Properties.Resources.CreatingOutput;
      string workspace = toolParameters.OutputWorkspace;
      string outputName = toolParameters.OutputFeatureClassName.Trim();
      if (!string.IsNullOrEmpty(toolParameters.OutputFeatureDatasetName))
        workspace = Path.Combine(workspace, toolParameters.OutputFeatureDatasetName);
      var result = await DatasetCreator.CreateFeatureClassAsync(workspace, outputName, GeometryType.Point, GetSpatialReference(), null, false, false, null, null, cancelTracker);
      return result.OutputPath;
    }

    private SpatialReference GetSpatialReference()
    {
      FeatureDataset featureDataset = toolParameters.OutputFeatureDataset;
      if (featureDataset != null)
        return featureDataset.GetDefinition().GetSpatialReference();
      FeatureSource studyArea = toolParameters.StudyArea;
      if (studyArea != null)
      {
        SpatialReference reference = studyArea.SpatialReference;
        if (reference != null)
          return reference;
      }
      Envelope extent = toolParameters.Extent;
      if (!extent.IsEmpty)
        return extent.SpatialReference;
      IReadOnlyList<FeatureSource> sources = toolParameters.Sources;
      FeatureSource firstSource = sources == null ? null : sources.FirstOrDefault();
      if (firstSource != null)
      {
        SpatialReference reference = firstSource.SpatialReference;
        if (reference != null)
          return reference;
      }
      return null;
    }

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

    protected internal static MapPoint CopyMapPoint(MapPoint point)
    {
      if (point == null)
        return null;
      return MapPointBuilderEx.CreateMapPoint(point.Coordinate2D, point.SpatialReference);
    }

    protected internal static void ThrowIfCancelled(ICancelTracker cancelTracker)
    {
      cancelTracker.ThrowIfCanceled();
    }

    private bool OutputExists()
    {
      return DatasetUtilities.Exists(toolParameters.OutputWorkspace, toolParameters.OutputFeatureClassName);
    }
  }
}
