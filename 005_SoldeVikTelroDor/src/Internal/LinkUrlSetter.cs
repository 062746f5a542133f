namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX link's address.
/// </summary>
internal static class LinkUrlSetter
{
    public static void fhuq(Link2 link, string url) => link.Url = url;
}
