namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3984
    {
        public static void xno(ToolOptions options, bool value) => options.Verbose = value;
    }
}
