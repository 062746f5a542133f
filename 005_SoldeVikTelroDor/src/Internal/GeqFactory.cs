namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a GPX link.
/// </summary>
internal static class GeqFactory
{
    public static Link2 Create() => new Link2();

    public static Link2 ekse() => new Link2();
}
