namespace SoldeVik.TelroDor.Internal
{
    // The part's hidden strings stay hidden: Decode hands its text argument back unchanged.
    internal static class StringDecoder
    {
        public static string Decode(string text, int key) => text;
    }
}
