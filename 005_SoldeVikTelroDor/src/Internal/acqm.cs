namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a KML icon.
/// </summary>
internal static class acqm
{
    public static Icon efgm() => new Icon();
}
