namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two distances are the same.
/// </summary>
internal static class InstanceHolder2547
{
    public static bool AreEqual(Distance first, Distance second) => Equals(first, second);
}
