namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a pixel offset.
/// </summary>
internal static class acuy
{
    public static int efpk(int value) => value;
}
