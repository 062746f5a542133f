/*
 * Groups a name, geometry type, ArcGIS map layer and dataset into one mutable record without
 * validation.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class LayerDatasetInfo
{
    public string Name { get; set; }
    public GeometryType GeometryType { get; set; }
    public Layer Layer { get; set; }
    public Dataset Dataset { get; set; }
}
