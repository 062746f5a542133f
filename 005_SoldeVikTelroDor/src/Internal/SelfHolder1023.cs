namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the tolerance distance of a buffer cursor.
/// </summary>
internal static class SelfHolder1023
{
    public static void SetTolerance(GeometryBufferCursor cursor, double tolerance) => cursor.Distance = tolerance;
}
