namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5034
    {
        public static void xvq(ExportOptions3 options, ActivationMode value) => options.Mode = value;
    }
}
