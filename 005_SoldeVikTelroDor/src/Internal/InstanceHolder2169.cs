using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Tools.FindDuplicates;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the find duplicates page of how geometries are compared.
/// </summary>
internal static class InstanceHolder2169
{
    public static GeometryOptionsViewModel CreateGeometryComparison(EnumValueParameter<ZMComparison> zCompareParameter, EnumValueParameter<ZMComparison> mCompareParameter,
        LinearUnitParameter xyToleranceParameter, DoubleValueParameter zToleranceParameter)
        => new GeometryOptionsViewModel(zCompareParameter, mCompareParameter, xyToleranceParameter, zToleranceParameter);
}
