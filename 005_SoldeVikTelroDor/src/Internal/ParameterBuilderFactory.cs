namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The empty parameter collection a tool's ConstructParameters fills (or hands back empty).
    /// </summary>
    internal static class ParameterBuilderFactory
    {
        public static NamedItemCollection Create() => new NamedItemCollection();

        public static NamedItemCollection CreateList() => new NamedItemCollection();

        public static NamedItemCollection CreateCollection() => new NamedItemCollection();

        public static NamedItemCollection CreateEmpty() => new NamedItemCollection();
    }
}
