namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX link's address.
/// </summary>
internal static class LinkHrefSetter
{
    public static void SetHref(Link2 link, string href) => link.Url = href;
}
