namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0547
{
    public static GeometryPayload.VertexReader fgbu() => new GeometryPayload.VertexReader();
}
