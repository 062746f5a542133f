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
    }

    public async Task ExportAsync(ICancelTracker tracker) {
        string layerName = OutputLayer.Name;
        string extension = GetFileExtension(ExportDestinationProperty.Path);
        LayerFieldSource fieldSource = await QueuedTask.Run(CreateFieldSource);

        if (extension == "") {
            var exporter = new CoordinateExporter2();
            exporter.FieldSource = fieldSource;
            exporter.LayerName = layerName;
            exporter.OutputPath = ExportDestinationProperty.Path;
            exporter.ConvertMode = ConvertMode;
            exporter.IncludeZ = IncludeZ;
            exporter.SpatialReference = SpatialReference;
            exporter.PointType = PointType;
            exporter.SkipEmpty = SkipEmpty;
            await exporter.ExportAsync(tracker);
        }
        else if (extension == "") {
            var exporter = new CoordinateExporter();
            exporter.FieldSource = fieldSource;
            exporter.LayerName = layerName;
            exporter.OutputPath = ExportDestinationProperty.ResolvedPath;
            exporter.ConvertMode = ConvertMode;
            exporter.IncludeZ = IncludeZ;
            exporter.SpatialReference = SpatialReference;
            exporter.PointType = PointType;
            exporter.SkipEmpty = SkipEmpty;
            exporter.Encoding = Encoding.UTF8;
            exporter.Separator = "";
            await exporter.ExportAsync(tracker);
        }
    }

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

    private LayerFieldSource CreateFieldSource() {
        var fieldSource = new LayerFieldSource(OutputLayer);
        fieldSource.FieldNames = FieldNames;
        fieldSource.SelectedFields = SelectedXYZ;
        return fieldSource;
    }
}
