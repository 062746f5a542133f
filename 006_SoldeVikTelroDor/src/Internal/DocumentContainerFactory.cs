namespace SoldeVik.TelroDor.Internal
{
    internal static class DocumentContainerFactory
    {
        public static DocumentContainer Create() => new DocumentContainer();
    }
}
