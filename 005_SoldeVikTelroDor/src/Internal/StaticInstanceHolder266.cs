namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Compares two objects with their Equals.
/// </summary>
internal static class StaticInstanceHolder266
{
    public static bool AreEqual(object a, object b) => Equals(a, b);
}
