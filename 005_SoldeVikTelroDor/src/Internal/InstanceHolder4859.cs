using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The inverse of a datum transformation.
/// </summary>
internal static class InstanceHolder4859
{
    public static DatumTransformation duho(DatumTransformation transformation) => transformation.GetInverse();
}
