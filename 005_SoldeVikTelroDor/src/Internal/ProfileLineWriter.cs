/*
 * Builds a polyline feature class of contour lines from a raster source. Process runs on the
 * ArcGIS queued thread and does the steps in order: it deletes an existing dataset named
 * OutputName in the workspace, creates and opens the new feature class, and adds a Double field
 * for the contour level. It then writes every line inside one edit operation, adds a spatial index
 * if one is needed, and adds the output to the map. WriteLines reads _featureClass and
 * _zFieldIndex, so it works only after Process has set them.
 */
using System;
using SoldeVik.TelroDor.UI.Dialogs;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

#nullable enable

namespace SoldeVik.TelroDor.Internal;

internal sealed class ProfileLineWriter
{
    // inputs
    private readonly RasterSourceInfo2 _source;
    private string? _outputPath;

    private FeatureClass? _featureClass;
    /// <summary>
    /// A value of -1 means there is no level field, and WriteLines then leaves the level out of
    /// each row.
    /// </summary>
    private int _zFieldIndex = -1;

    public ProfileLineWriter(RasterSourceInfo2 source)
    {
        _source = source;
    }

    /// <summary>
    /// ArcGIS data and edit calls must run on the queued task thread, so all the work goes through
    /// QueuedTask.Run.
    /// </summary>
    public Task ExecuteEditAsync(ICancelTracker ct)
    {
        return QueuedTask.Run(() => Process(ct), TaskCreationOptions.None);
    }

    private async Task Process(ICancelTracker ct)
    {
        if (DatasetUtilities.DatasetExists(_source.WorkspacePath, _source.OutputName))
        {
            ct.ThrowIfCancellationRequested();
            ct.SetMessage(Strings.MsgDeletingExistingOutput);
            IGPResult deleteResult = await GeoprocessingHelpers.DeleteAsync(Path.Combine(_source.WorkspacePath, _source.OutputName), null);
            GeoprocessingHelpers.CheckResult(deleteResult, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
        }

        ct.ThrowIfCancellationRequested();
        ct.SetMessage(Strings.MsgCreatingOutput);
        string outputPath = await CreateOutputAsync(ct);
        _outputPath = outputPath;

        // now open for further processing
        _featureClass = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(_outputPath);

        // add attribute fields now that featureclass exists
        _zFieldIndex = await AddZField();

        // This is checked before the output layer is added, so the map zooms only when it had no
        // layers before.
        bool hadLayers = MapHelpers.HasLayers(MapView.Active);

        EditOperation editOp = new EditOperation()
        {
            Name = "Digitize Tube",
            EditOperationType = EditOperationType.Short,
            SelectNewFeatures = false,
            ProgressMessage = null,
            CancelMessage = null,
#pragma warning disable CS0618 // Type or member is obsolete
            ShowProgressor = false,
#pragma warning restore CS0618 // Type or member is obsolete
        };

        ct.ThrowIfCancellationRequested();
        // The rows are created inside the edit callback. Invalidating the feature class before and
        // after the writes marks it changed, so the map redraws it.
        editOp.Callback(context =>
        {
            context.Invalidate(_featureClass);
            WriteLines(ct);
            context.Invalidate(_featureClass);
        }, _featureClass);

        await editOp.ExecuteAsync().EnsureSucceeded(true);

        if (DatasetUtilities.RequiresSpatialIndex(_featureClass))
        {
            await GeoprocessingHelpers.AddSpatialIndexAsync(_outputPath);
        }

        await MapHelpers.AddLayerAsync(_outputPath, null);

        if (!hadLayers && MapHelpers.HasLayers(MapView.Active))
        {
            await MapHelpers.ZoomToLayersAsync(MapView.Active);
        }
    }

    private void WriteLines(ICancelTracker ct)
    {
        Raster raster = _source.Raster;
        Envelope extent = raster.GetExtent();
        (double cellWidth, double cellHeight) = raster.GetMeanCellSize();

        // Origin and span are measured between cell centres, not extent edges. For example, XMin
        // 0, XMax 100 and cell width 10 give originX 5 and spanX 90.
        double originX = extent.XMin + 0.5 * cellWidth;
        double originY = extent.YMin + 0.5 * cellHeight;
        double spanX = extent.XMax - 0.5 * cellWidth - originX;
        double spanY = extent.YMax - 0.5 * cellHeight - originY;
        double baseLevel = _source.BaseLevel;
        double interval = _source.Interval;

        ContourBuilder builder = new ContourBuilder(_source.Raster, _source.BandIndex, baseLevel, interval);
        builder.ZFactor = _source.ZFactor;
        builder.Smoothing = _source.Smoothing;
        ct.ThrowIfCancellationRequested();
        ct.SetMessage(Strings.MsgBuildingContours);
        builder.Build(ct);

        double maxValue = builder.MaxValue;
        // Throws when even the first level above the base level is above the raster's maximum. For
        // example, base 100, interval 10 and max 105 give 110 > 105.
        if (baseLevel + interval > maxValue)
        {
            throw new InvalidOperationException(Strings.MsgNoContourLevels);
        }

        // One buffer is reused for every row. Its geometry and level are overwritten before each
        // CreateRow.
        RowBuffer rowBuffer = _featureClass!.CreateRowBuffer();
        PolylineBuilderEx lineBuilder = new PolylineBuilderEx(_source.SpatialReference);
        // With the numbers above and a width of 10 cells, scaleX is 90 / 9 = 10. Grid column 3
        // then maps to 5 + 30 = 35, the centre of the fourth cell. Point Y counts up from the
        // bottom row, because the origin is taken from YMin.
        double scaleX = spanX / (raster.GetWidth() - 1);
        double scaleY = spanY / (raster.GetHeight() - 1);
        string shapeField = _featureClass.GetDefinition().GetShapeField();
        int levelCount = builder.LevelCount;
        int levelIndex = 0;

        foreach ((double level, PointGroupList groups) in builder.Levels)
        {
            ct.ThrowIfCancellationRequested();
            // levelIndex is post-incremented, so the message shows the zero-based number of the
            // level being written.
            ct.SetMessage(string.Format(Strings.MsgWritingContourLevel, levelIndex++, levelCount));

            foreach (PointGroup group in groups)
            {
                // Clearing the builder makes each point group its own single-part polyline, with
                // no vertices left from the previous group.
                lineBuilder.SetEmpty();
                IEnumerable<Coordinate2D> coordinates = group.Select(point => new Coordinate2D(originX + scaleX * point.X, originY + scaleY * point.Y));
                lineBuilder.AddPart(coordinates);
                RowBufferExtensions.SetGeometry(rowBuffer, lineBuilder.ToGeometry(), shapeField, (geometry, _) => geometry);
                if (_zFieldIndex >= 0)
                {
                    rowBuffer[_zFieldIndex] = level;
                }
                _featureClass.CreateRow(rowBuffer);
            }
        }

        ct.SetPosition(100);
        ct.SetMessage(string.Format(Strings.MsgWritingContourLevel, levelCount, levelCount));
    }

    private async Task<string> CreateOutputAsync(ICancelTracker ct)
    {
        string location = _source.WorkspacePath;
        // When a feature dataset name is given, the feature class is created inside that dataset
        // in the workspace.
        if (!string.IsNullOrEmpty(_source.FeatureDatasetName))
        {
            location = Path.Combine(location, _source.FeatureDatasetName);
        }

        DatasetCreator.DatasetResult result = await DatasetCreator.CreateFeatureClassAsync(location, _source.OutputName, GeometryType.Polyline, _source.SpatialReference, null, false, false, null, null, ct);
        return result.OutputPath;
    }

    private async Task<int> AddZField()
    {
        IReadOnlyList<Field> fields = FieldListReader.GetFields(_featureClass);
        // The name starts from ZFieldName and is made unique against the fields that already
        // exist.
        string zFieldName = DatasetUtilities.GetUniqueFieldName(_source.ZFieldName, FieldType.Double, fields, _outputPath);
        GeoprocessingHelpers.FieldDefinition zField = new GeoprocessingHelpers.FieldDefinition(zFieldName, FieldType.Double, null);

        IGPResult result = await GeoprocessingHelpers.AddFields(_featureClass, null, zField);
        GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
        // The field index is looked up again from the updated definition, because the field was
        // only just added.
        return _featureClass.GetDefinition().FindField(zFieldName);
    }
}
