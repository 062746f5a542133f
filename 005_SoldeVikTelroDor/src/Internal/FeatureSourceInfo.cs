/*
 * Holds the descriptive settings of one feature source in an abstract, mutable property bag. Each
 * property only stores and returns its value, with no checks or change notification, so null or
 * empty strings are kept as given and any validation falls to the code that reads them.
 */
using System.Linq.Expressions;

using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Exceptions;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal;

internal abstract class FeatureSourceInfo
    {
    private DataSource dataSource;
    private bool isReadOnly;
    private string name;
    private string label;
    private string key;
    private SpatialReference spatialReference;
    private bool isVisible;
    private string idFieldName;

    public DataSource DataSource { get => dataSource; set => dataSource = value; }
    public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }
    public string Name { get => name; set => name = value; }
    public string Label { get => label; set => label = value; }
    public string Key { get => key; set => key = value; }
    public SpatialReference SpatialReference { get => spatialReference; set => spatialReference = value; }
    public bool IsVisible { get => isVisible; set => isVisible = value; }
    public string IdFieldName { get => idFieldName; set => idFieldName = value; }

    /// <summary>
    /// These four auto-properties have no backing field; like the others, they start as false or
    /// null until a caller sets them.
    /// </summary>
    public bool UseSelection { get; set; }

    /// <summary>The output's workspace, feature dataset (or none) and whether the source ids go into <see cref="IdFieldName"/>.</summary>
    public string Path { get; set; }

    public string FeatureDatasetName { get; set; }

    public bool KeepSourceIds { get; set; }
    }
