namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the name of the null argument that a NullArgumentException tells of.
/// </summary>
internal static class SelfInstanceHolder429
{
    public static void SetParameter(NullArgumentException exception, string parameter) => exception.Parameter = parameter;
}
