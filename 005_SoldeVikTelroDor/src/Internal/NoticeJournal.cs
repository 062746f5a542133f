namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The coordinates of a KML linear ring.
/// </summary>
internal static class NoticeJournal
{
    public static CoordinateList ehmk(LinearRing ring) => ring.Coordinates;
}
