using SoldeVik.TelroDor.UI.Tools.FillHoles;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the fill holes tool's page of the largest hole area and the spatial reference it is measured in.
/// </summary>
internal static class InstanceHolder2109
{
    public static HoleMaxAreaViewModel CreateNumericSelector(IMapHolder mapSource, NumericParameter maxAreaParameter, SpatialReferenceParameter measurementSpatialReferenceParameter)
        => new HoleMaxAreaViewModel(mapSource, maxAreaParameter, measurementSpatialReferenceParameter);
}
