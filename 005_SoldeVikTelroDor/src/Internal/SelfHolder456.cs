namespace SoldeVik.TelroDor.Internal;

internal static partial class SelfHolder456
{
    public static bool dvsc(SourceProperties source) => source.UseSelection;
    public static bool GetUseSelection(SourceProperties source) => source.UseSelection;
    public static bool Invoke(SourceProperties source) => source.UseSelection;
}
