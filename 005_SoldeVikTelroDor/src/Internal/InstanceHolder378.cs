namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder378
{
    // A hidden string of the first commit: it reads as empty here, as the part's hidden strings do (StringResourceDecoder).
    public const string RowDescriptionFormat = "";
}
