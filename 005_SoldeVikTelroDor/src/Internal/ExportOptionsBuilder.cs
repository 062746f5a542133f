/*
 * Collects export settings one property at a time, then is handed to the ExportOptions3
 * constructor, which copies all ten values into read-only properties. Some setters are internal
 * and others are public.
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ExportOptionsBuilder {
    public XyConvertMode ConvertMode { get; internal set; }
    public string[] FieldNames { get; internal set; }
    public FeatureSource OutputLayer { get; set; }
    public bool IncludeZ { get; internal set; }
    public OutputFileParameter ExportDestinationProperty { get; internal set; }
    public SpatialReference SpatialReference { get; set; }
    public ExportPointCategory PointType { get; set; }
    public IReadOnlyDictionary<CoordinateParameter, string> SelectedXYZ { get; internal set; }
    public bool SkipEmpty { get; set; }
    public bool UseSelection { get; set; }
}
