using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a datum transformation.
/// </summary>
internal static class InstanceHolder48210
{
    public static string duhi(DatumTransformation transformation) => transformation.GetName();
}
