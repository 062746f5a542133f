/*
 * Builds an output feature class at a path made from the constructor's name and uri, opens it, and
 * copies the source rows into it using the field map returned by creation. The reported output
 * path, the opened class and the list returned by the copy are kept in the three properties, which
 * stay null until RunAlignmentAsync finishes. RunToolAsync deletes a dataset at a path formed from
 * the name, uri and type. If that delete fails with a warning of code 110 on a folder that is not
 * a datastore path, it retries once with an adjusted extension.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Creates the output dataset of a polygon alignment, loads the source object IDs for it and runs the dissolve step.
  /// </summary>
  internal sealed class AlignPolygonsJob2
  {
    private readonly string _uri;
    private readonly string _name;
    private readonly string _type;
    private string _definition;
    private FeatureClass _inputFeatureClass;
    private List<int> _inputOIDs;

    public AlignPolygonsJob2(string uri, string name, string type)
    {
      _uri = uri;
      _name = name;
      _type = type;
    }

    public string Label2
    {
      get { return _definition; }
      private set { _definition = value; }
    }

    public FeatureClass SourceFeatures2
    {
      get { return _inputFeatureClass; }
      private set { _inputFeatureClass = value; }
    }

    public List<int> ObjectIds2
    {
      get { return _inputOIDs; }
      private set { _inputOIDs = value; }
    }

    public async Task RunAlignmentAsync(GeometryType geometryType, SpatialReference spatialReference, FeatureSource source,
      bool validate, bool overwrite, ICancelTracker cancelTracker)
    {
      // With an empty uri the name alone is the path; otherwise the uri is joined under the name.
      var path = string.IsNullOrEmpty(_uri) ? _name : Path.Combine(_name, _uri);
      var result = await DatasetCreator.CreateFeatureClassAsync(
        path, _type, geometryType, spatialReference, source, overwrite, validate, null, null, cancelTracker);
      Label2 = result.OutputPath;
      // The dataset is opened by the output path the creator reported, not by the requested path.
      SourceFeatures2 = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(Label2);
      // Row copying runs inside QueuedTask.Run, and the field map from creation is passed along to
      // it.
      ObjectIds2 = await QueuedTask.Run(() => source.CopyRowsTo(SourceFeatures2, result.FieldMap));
    }

    public async Task RunToolAsync(ICancelTracker cancelTracker)
    {
      cancelTracker.SetMessage(Resources.AlignPolygonsDissolveStatus);
      var outputPath = string.IsNullOrEmpty(_uri)
        ? Path.Combine(_name, _type)
        : Path.Combine(_name, _uri, _type);

      var result = await GeoprocessingHelpers.DeleteAsync(outputPath, null);
      GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);
      // A successful delete ends the method here; only a failure goes on to the retry checks.
      if (!result.IsFailed) return;
      if (!result.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110)) return;
      // The retry applies only to an existing folder on disk, never to a datastore path.
      if (await DatasetUtilities.IsDatastorePathAsync(_name)) return;
      if (!Directory.Exists(_name)) return;

      var extension = Path.GetExtension(_type);
      // A type without an extension gets the decoded suffix appended. A type with a different
      // extension gets a separator and then the suffix, and the separator is left out when the
      // path already ends in a dot.
      if (string.IsNullOrEmpty(extension))
      {
        outputPath += StringResourceDecoder.Decrypt("", 60318);
      }
      else if (!string.Equals(extension, StringResourceDecoder.Decrypt("", 60318)))
      {
        var separator = outputPath[outputPath.Length - 1] == '.' ? string.Empty : StringResourceDecoder.Decrypt("", 57479);
        outputPath = outputPath + separator + StringResourceDecoder.Decrypt("", 60318);
      }

      // The retried delete is checked in the same way as the first, and its result is not examined
      // further.
      result = await GeoprocessingHelpers.DeleteAsync(outputPath, null);
      GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);
    }
  }
}
