namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The hidden messages of the data loader's checks: hidden strings, so each hands back an empty text (as StringResourceDecoder does).
/// </summary>
internal sealed class HR
{
    internal static readonly HR _x = new HR();

    internal string ch() => string.Empty;
    internal string ci() => string.Empty;
    internal string cj() => string.Empty;
    internal string ck() => string.Empty;
    internal string dq() => string.Empty;
}
