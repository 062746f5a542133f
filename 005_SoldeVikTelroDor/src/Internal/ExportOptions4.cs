/*
 * Holds export settings on top of SpatialReferenceBase: an optional extent plus Z, M and curve
 * flags.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ExportOptions4 : SpatialReferenceBase
{
    public Envelope? Extent { get; set; }

    public bool HasZ { get; set; }

    public bool HasM { get; set; }

    public bool HasCurves { get; set; }
}
