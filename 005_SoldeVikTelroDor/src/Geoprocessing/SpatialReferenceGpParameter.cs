/*
 * Presents a spatial-reference parameter as GPSpatialReference, with an empty filter list and a
 * null filter type.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class SpatialReferenceGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = new string[1] { "GPSpatialReference" };

    public override string[] Filter { get; } = new string[0];

    public SpatialReferenceGpParameter(SpatialReferenceParameter parameter)
        : base(parameter)
    {
    }

    public override string FilterType => null;
}
