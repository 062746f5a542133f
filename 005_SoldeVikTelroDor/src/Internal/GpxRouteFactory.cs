namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a GPX route.
/// </summary>
internal static class GpxRouteFactory
{
    public static GpxRoute Create(GpxContext context) => new GpxRoute(context);
}
