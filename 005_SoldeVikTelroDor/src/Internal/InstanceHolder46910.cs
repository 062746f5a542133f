using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datum transformations a map's definition sets.
/// </summary>
internal static class InstanceHolder46910
{
    public static CIMDatumTransform[] dugi(CIMMap definition) => definition.DatumTransforms;
}
