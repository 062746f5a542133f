namespace SoldeVik.TelroDor.Internal
{
    internal static class QuoteProvider
    {
        // The separator of listed names (the part's list separator resource).
        public static string Get() => Resources.CML_List_Separator;
    }
}
