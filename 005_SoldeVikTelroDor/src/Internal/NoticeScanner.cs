namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The outer boundary of a KML polygon.
/// </summary>
internal static class NoticeScanner
{
    public static LinearRing ehne(Polygon3 polygon) => polygon.OuterBoundary;
}
