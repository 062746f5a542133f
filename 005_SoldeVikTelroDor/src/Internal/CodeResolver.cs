namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The colours (Excel palette indexes) of the worksheet cells that can't be edited: a light grey fill and a dark grey font.
    /// </summary>
    internal static class CodeResolver
    {
        public static int Resolve(CodeResolverSource source) => source == CodeResolverSource.Primary ? 15 : 16;
    }

    internal enum CodeResolverSource
    {
        Primary,
        Alternate,
    }
}
