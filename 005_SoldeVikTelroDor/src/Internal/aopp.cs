namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A format string of gpelement's messages: hidden, and no resource of the part names it (null).
/// </summary>
internal static class aopp
{
    public static string fdew() => null;
}
