namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX link's text.
/// </summary>
internal static class LinkTextSetter
{
    public static void fhus(Link2 link, string text) => link.Text = text;
}
