using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.KML;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.KML;

internal sealed class KmlImportOptions : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public const string InputFilenamePropertyName = "InputFilename";
    public const string TableTypePropertyName = "TableType";
    public const string OutputStoragePropertyName = "OutputStorage";
    public const string OutputDatasetBasenamePropertyName = "OutputDatasetBasename";
    public const string OutputWorkspacePropertyName = "OutputWorkspace";
    public const string OutputLayerFilenameNamePropertyName = "OutputLayerFilename";
    public const string AddToCurrentMapPropertyName = "AddToCurrentMap";
    public const string CreateSpatialIndexPropertyName = "CreateSpatialIndex";
    public const string KeptAttributesPropertyName = "KeptAttributes";
    public const string KeepZCoordinatePropertyName = "KeepZCoordinate";
    public const string WithinDataframePropertyName = "WithinDataframe";
    public const string ImportVisibleFeaturesOnlyPropertyName = "ImportVisibleFeaturesOnly";

    private string? _inputFilename;
    private GxTableType _tableType;
    private string? _outputDatasetBasename;
    private string? _outputLayerFilename;
    private bool _createSpatialIndex;
    private IReadOnlyList<KmlFieldSpec>? _keptAttributes;
    private bool _keepZCoordinate;
    private bool _withinDataframe;
    private bool _importVisiblePlacemarksOnly;

    /// <summary>
    /// The KML file to import.
    /// </summary>
    public string? InputFileName
    {
        get => _inputFilename;
        set
        {
            if (string.Equals(_inputFilename, value, StringComparison.InvariantCultureIgnoreCase))
                return;

            _inputFilename = value;

            NotifyPropertyChanged(nameof(InputFileName));
        }
    }

    /// <summary>
    /// The table format of the geodatabase to import to.
    /// </summary>
    public GxTableType TableType
    {
        get => _tableType;
        set
        {
            if (_tableType == value)
                return;

            _tableType = value;
            NotifyPropertyChanged(nameof(TableType));
        }
    }

    /// <summary>
    /// The path to the output geodatabase.
    /// </summary>
    public string? OutputGeodatabasePath { get; set; }

    /// <summary>
    /// The name of the output feature dataset where the point, polyline and polygon tables are to be imported to.
    /// </summary>
    public string? OutputFeatureDatasetName { get; set; }

    /// <summary>
    /// The basename for the output datasets.
    /// </summary>
    public string? OutputDatasetBasename
    {
        get => _outputDatasetBasename;
        set
        {
            if (string.Equals(_outputDatasetBasename, value))
                return;

            _outputDatasetBasename = value;

            string? adjustedOutputDatasetBasename = value;
            bool isFileSystemOutput = string.Equals(Path.GetExtension(value), ".shp");
            if (isFileSystemOutput)
            {
                adjustedOutputDatasetBasename = Path.GetFileNameWithoutExtension(adjustedOutputDatasetBasename);
            }

            string fileSystemPostfix = isFileSystemOutput ? ".shp" : string.Empty;

            DatasetName = adjustedOutputDatasetBasename;
            PointDatasetName = "_Placemark_point" + fileSystemPostfix;
            PolylineDatasetName = "_Placemark_line" + fileSystemPostfix;
            PolygonDatasetName = "_Placemark_polygon" + fileSystemPostfix;
        }
    }

    /// <summary>
    /// The base name of the feature dataset to store imported features.
    /// </summary>
    public string? DatasetName { get; private set; }

    /// <summary>
    /// The base name of the point feature class to store imported points.
    /// </summary>
    public string? PointDatasetName { get; private set; }

    /// <summary>
    /// The base name of the linestring feature class to store imported linestrings.
    /// </summary>
    public string? PolylineDatasetName { get; private set; }

    /// <summary>
    /// The base name of the polygon feature class to store imported polygons.
    /// </summary>
    public string? PolygonDatasetName { get; private set; }

    /// <summary>
    /// The .lyrx file to write out.
    /// </summary>
    public string? OutputLayer
    {
        get => _outputLayerFilename;
        set
        {
            if (string.Equals(_outputLayerFilename, value, StringComparison.InvariantCultureIgnoreCase))
                return;

            _outputLayerFilename = value;

            NotifyPropertyChanged(nameof(OutputLayer));
        }
    }

    /// <summary>
    /// If true, a spatial index is to be created for each imported feature dataset.
    /// </summary>
    public bool CreateSpatialIndex
    {
        get => _createSpatialIndex;
        set
        {
            if (_createSpatialIndex == value)
                return;

            _createSpatialIndex = value;

            NotifyPropertyChanged(nameof(CreateSpatialIndex));
        }
    }

    public IReadOnlyList<KmlFieldSpec>? CommonAttributes
    {
        get => _keptAttributes;
        set
        {
            _keptAttributes = value;
            NotifyPropertyChanged(nameof(CommonAttributes));
        }
    }

    public IDictionary<string, List<KmlFieldSpec>>? SplittedAttributes { get; set; }

    /// <summary>
    /// Whether to split output by folders
    /// </summary>
    public bool SplitByFolders { get; set; }

    /// <summary>
    /// Whether Z-coordinates in the KML file are to be imported.
    /// </summary>
    public bool KeepZCoordinate
    {
        get => _keepZCoordinate;
        set
        {
            if (_keepZCoordinate == value)
                return;

            _keepZCoordinate = value;

            NotifyPropertyChanged(nameof(KeepZCoordinate));
        }
    }

    /// <summary>
    /// Whether Placemarks are to be filtered by the current data frame.
    /// </summary>
    public bool WithinDataframe
    {
        get => _withinDataframe;
        set
        {
            if (_withinDataframe == value)
                return;

            _withinDataframe = value;

            NotifyPropertyChanged(nameof(WithinDataframe));
        }
    }

    /// <summary>
    /// Whether only Placemarks that have a visibility of true are to be imported.
    /// </summary>
    public bool ImportVisiblePlacemarksOnly
    {
        get => _importVisiblePlacemarksOnly;
        set
        {
            if (_importVisiblePlacemarksOnly == value)
                return;

            _importVisiblePlacemarksOnly = value;

            NotifyPropertyChanged(nameof(ImportVisiblePlacemarksOnly));
        }
    }

    /// <summary>
    /// The bounding box of the data frame to filter features by.
    /// </summary>
    public Envelope? DataFrame { get; set; }

    private void NotifyPropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler? handler = PropertyChanged;
        handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private static bool DatasetsAreEqual(Dataset? dataset1, Dataset? dataset2)
    {
        if (dataset1 == null && dataset2 == null)
            return true;

        if (dataset1 == null || dataset2 == null)
            return false;

        if (dataset1.GetType() == dataset2.GetType())
        {
            return string.Equals(dataset1.GetName(), dataset2.GetName(), StringComparison.InvariantCultureIgnoreCase);
        }

        return false;
    }
}
