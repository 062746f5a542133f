/*
 * Resolves map members from the active map view into data sources, returning failure markers when
 * a match can't be used. The generic resolver gets candidates from a subclass, matches them to an
 * instance id or an existing layer, filters them with Accept, and then probes the data source path
 * on the QueuedTask thread. A match that passes becomes a MapSource subtype picked by the
 * content's interfaces. A match that fails becomes a FailedDataSource carrying NotFound or
 * BrokenRef. FileDataSource describes a plain file path and sets the file extension as a subtype.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;

#nullable enable

namespace SoldeVik.TelroDor.Internal;

internal abstract class MapMemberResolver<TLayerBase, TContent> : ImportResolverBase where TLayerBase : MapMember where TContent : ILayer
{
  #region Protected methods

  public abstract IEnumerable<TLayerBase> GetCandidates();

  /// <summary>
  /// Subclasses override this to reject candidates; the default accepts every layer.
  /// </summary>
  protected virtual bool Accept(TLayerBase layer)
  {
    return true;
  }

  #endregion

  #region ImportResolverBase overrides

  /// <summary>
  /// A null result means no candidate matches the id, so the id isn't handled here; a
  /// FailedDataSource means a match was found but can't be loaded.
  /// </summary>
  public override async Task<IDataSource?> LoadAsync(string instanceId)
  {
    var mapView = MapView.Active;
    var map     = mapView != null ? mapView.Map : null;

    if (map == null) return null;

    // A candidate matches when either its ToString() text or its URI equals the id exactly,
    // compared ordinally and so case-sensitively.
    var layers = GetCandidates().Where(candidate => string.Equals(candidate.ToString(), instanceId, StringComparison.Ordinal) || string.Equals(candidate.URI, instanceId, StringComparison.Ordinal));
    if (!layers.Any()) return null;

    var layer = layers.FirstOrDefault(Accept);
    // Only the first accepted match is used, so with duplicates the earlier one in GetCandidates
    // order wins.
    if (layer == null) return FailedDataSource.Create(instanceId, UpdateMode.NotFound);

    try
    {
      // The path value is thrown away; the call only checks that the data source resolves, and any
      // exception it raises is reported as BrokenRef.
      await QueuedTask.Run(() => layer.GetDatasourcePath(), TaskCreationOptions.None);
    }
    catch
    {
      return FailedDataSource.Create(instanceId, UpdateMode.BrokenRef);
    }

    var content = MapMemberExtensions.ToLayer<TContent>(layer);
    return await QueuedTask.Run(() => CreateMapSource(content), TaskCreationOptions.None);
  }

  /// <summary>
  /// Unlike the id overload, there is no lookup here; the given layer is unwrapped directly and
  /// then gets the same Accept and path checks.
  /// </summary>
  public override async Task<IDataSource?> LoadAsync(ILayer source)
  {
    if (source is not TContent content) return null;

    var path  = content.MapPath;
    var layer = EnvelopeExtractor.Unwrap<TLayerBase>(content);
    if (!Accept(layer)) return FailedDataSource.Create(path, UpdateMode.NotFound);

    try
    {
      await QueuedTask.Run(() => layer.GetDatasourcePath(), TaskCreationOptions.None);
    }
    catch
    {
      return FailedDataSource.Create(path, UpdateMode.BrokenRef);
    }

    return await QueuedTask.Run(() => CreateMapSource(content), TaskCreationOptions.None);
  }

  #endregion

  #region Private methods

  /// <summary>
  /// The checks run in order and the first matching type wins, so content that implements
  /// IGeometryLayer and also another tested type always becomes a FeatureSource2.
  /// </summary>
  private static MapSource CreateMapSource(TContent content)
  {
    if (content is IGeometryLayer geometryLayer) return new FeatureSource2(geometryLayer);
    if (content is FeatureSource3 featureSource) return new TableSource2(featureSource);
    if (content is IFeatureLayer featureLayer) return new RasterSource(featureLayer);
    return new MapSource(content);
  }

  #endregion
}

internal sealed class RasterLayerResolver : MapMemberResolver<BasicRasterLayer, IFeatureLayer>
{
  #region Overrides

  public override IEnumerable<BasicRasterLayer> GetCandidates()
  {
    var mapView = MapView.Active;
    var map     = mapView != null ? mapView.Map : null;
    // With no active map, no candidates are returned, so LoadAsync by id returns null.
    if (map is null) return Enumerable.Empty<BasicRasterLayer>();

    // The flattened list includes layers nested in group layers, and layers whose connection is
    // broken are left out before matching.
    return map.GetLayersAsFlattenedList().OfType<BasicRasterLayer>()
      .Where(layer => layer!.ConnectionStatus != ConnectionStatus.Broken);
  }

  #endregion
}

internal sealed class StandaloneTableResolver : MapMemberResolver<StandaloneTable, IRasterLayer>
{
  #region Overrides

  public override IEnumerable<StandaloneTable> GetCandidates()
  {
    var mapView = MapView.Active;
    var map     = mapView != null ? mapView.Map : null;
    if (map is null) return Enumerable.Empty<StandaloneTable>();

    return map.StandaloneTables
      .Where(layer => layer!.ConnectionStatus != ConnectionStatus.Broken);
  }

  #endregion
}

#region Subclassed types

#region Dataset descriptors

[DebuggerDisplay("{GetType().Name} - {DataSourcePath}")]
internal sealed class FileDataSource : IDataSource
{
  #region Private fields

  private readonly string _dataSourcePath;

  #endregion

  #region Constructors

  public FileDataSource(string path)
  {
    _dataSourcePath = path;
  }

  #endregion

  #region IDataSource implementation and overrides

  public string DataSourcePath => _dataSourcePath;

  public string Identifier => _dataSourcePath;

  public Task<string> GetTextAsync() => Task.FromResult(DataSourcePath);
  /// <summary>
  /// No properties are provided, so the task completes with null.
  /// </summary>
  public Task<Dictionary<string, string>?> GetPropertiesAsync() => Task.FromResult((Dictionary<string, string>) null!)!;
  public Task<DataSourceDescriptor?> DescribeAsync()
  {
    var descriptor = new DataSourceDescriptor();
    descriptor.Type = XtDatasetType.File;
    var path = DataSourcePath;
    if (!string.IsNullOrEmpty(path))
    {
      // The subtype is the extension without its dot: for example, "C:/data/roads.shp" gives
      // "shp", and a path with no extension gives an empty string.
      descriptor.Subtypes[DataSourceSubtype.FileType] = Path.GetExtension(path).TrimStart('.');
    }

    return Task.FromResult(descriptor)!;
  }

  #endregion
}

[DebuggerDisplay("{GetType().Name} - {DataSourcePath} - {Error}")]
internal sealed class FailedDataSource : IDataSource
{
  #region Private fields

  private readonly string     _dataSourcePath;
  private readonly UpdateMode _dataSourceError;

  #endregion

  #region Constructors

  /// <summary>
  /// Instances are built only through Create, and each one pairs the failing path with the reason
  /// it failed.
  /// </summary>
  private FailedDataSource(string path, UpdateMode error)
  {
    _dataSourcePath   = path;
    _dataSourceError  = error;
  }

  #endregion

  #region IDataSource implementation and overrides

  public string DataSourcePath => _dataSourcePath;

  public string Identifier => _dataSourcePath;

  public Task<string> GetTextAsync() => Task.FromResult(DataSourcePath);
  public Task<Dictionary<string, string>?> GetPropertiesAsync() => Task.FromResult((Dictionary<string, string>) null!)!;
  /// <summary>
  /// A failed source has no descriptor, so callers get null.
  /// </summary>
  public Task<DataSourceDescriptor?> DescribeAsync() => Task.FromResult((DataSourceDescriptor) null!)!;

  #endregion

  #region Additional methods

  public UpdateMode Error => _dataSourceError;

  public static IDataSource Create(string path, UpdateMode error)
  {
    return new FailedDataSource(path, error);
  }

  #endregion
}

#endregion

#endregion
