/*
 * Holds a fixed set of export settings and runs one coordinate export with them. The constructor
 * copies every value from an ExportOptionsBuilder. ExportAsync then reads the extension of the
 * destination path and builds a LayerFieldSource on the ArcGIS queued worker thread. It picks one
 * of two exporter types by that extension, gives it the source, output path, conversion mode,
 * spatial reference, point category and coordinate field mapping, and awaits it with the caller's
 * cancel tracker.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ExportOptions3 {
    public XyConvertMode ConvertMode { get; }
    public string[] FieldNames { get; }
    public FeatureSource OutputLayer { get; }
    public bool IncludeZ { get; }
    public OutputFileParameter ExportDestinationProperty { get; }
    public SpatialReference SpatialReference { get; }
    public ExportPointCategory PointType { get; }
    public IReadOnlyDictionary<CoordinateParameter, string> SelectedXYZ { get; }
    public bool SkipEmpty { get; }
    public bool UseSelection { get; }

    /// <summary>
    /// Each property is read from the builder once, so later scalar changes to the builder do not
    /// reach this object; the array and dictionary are reference types and stay shared with the
    /// builder.
    /// </summary>
    public ExportOptions3(ExportOptionsBuilder paramsBuilder) {
        ConvertMode = paramsBuilder.ConvertMode;
        FieldNames = paramsBuilder.FieldNames;
        OutputLayer = paramsBuilder.OutputLayer;
        IncludeZ = paramsBuilder.IncludeZ;
        ExportDestinationProperty = paramsBuilder.ExportDestinationProperty;
        SpatialReference = paramsBuilder.SpatialReference;
        PointType = paramsBuilder.PointType;
        SelectedXYZ = paramsBuilder.SelectedXYZ;
        SkipEmpty = paramsBuilder.SkipEmpty;
        UseSelection = paramsBuilder.UseSelection;
    }

    public async Task ExportAsync(ICancelTracker tracker) {
        string extension = GetFileExtension(ExportDestinationProperty.FullName);
        // Layer access in ArcGIS Pro has to happen on the queued worker thread, so the field
        // source is built there before either exporter is created.
        LayerFieldSource fieldSource = await QueuedTask.Run(CreateFieldSource);

        if (extension == "") {
            var exporter = new CoordinateExporter2();
            exporter.Source = fieldSource;
            exporter.OutputPath = ExportDestinationProperty.FullName;
            exporter.ConvertMode = ConvertMode;
            exporter.SpatialReference = SpatialReference;
            exporter.PointType = PointType;
            exporter.SelectedXYZ = SelectedXYZ;
            await exporter.ExportAsync(tracker);
        }
        else if (extension == "") {
            // This branch sets the same values as the first one and also fixes the text encoding
            // and the field delimiter.
            var exporter = new CoordinateExporter();
            exporter.Source = fieldSource;
            exporter.OutputPath = ExportDestinationProperty.FullName;
            exporter.ConvertMode = ConvertMode;
            exporter.SpatialReference = SpatialReference;
            exporter.PointType = PointType;
            exporter.SelectedXYZ = SelectedXYZ;
            exporter.Encoding = Encoding.UTF8;
            exporter.Delimiter = "";
            await exporter.ExportAsync(tracker);
        }
    }

    /// <summary>
    /// Returns the extension without its dot, e.g. "pts.txt" gives "txt"; it returns null when
    /// there is no extension or when Path.GetExtension throws ArgumentException.
    /// </summary>
    private static string GetFileExtension(string path) {
        try {
            string extension = System.IO.Path.GetExtension(path);

            if (!string.IsNullOrEmpty(extension)) {
                return extension.TrimStart('.');
            }
        }
        catch (ArgumentException) { //path contains invalid characters
            return null;
        }

        return null;
    }

    /// <summary>
    /// Builds the layer-backed source that both exporters read; the UseSelection setting is passed
    /// on as UseSelectionIfAny.
    /// </summary>
    private LayerFieldSource CreateFieldSource() {
        var fieldSource = new LayerFieldSource(OutputLayer);
        fieldSource.FieldNames = FieldNames;
        fieldSource.UseSelectionIfAny = UseSelection;
        return fieldSource;
    }
}
