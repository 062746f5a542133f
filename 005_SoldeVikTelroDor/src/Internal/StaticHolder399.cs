namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder399
{
    public static bool IsAsInput(SpatialReferenceParameter parameter) => parameter.UsesFallbackSpatialReference;
}
