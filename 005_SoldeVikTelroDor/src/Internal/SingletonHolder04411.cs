namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A distance of no length in no unit.
/// </summary>
internal static class SingletonHolder04411
{
    public static Distance CreateDefault() => new Distance();
}
