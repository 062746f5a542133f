namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder026
    {
        public static bool tgw(IStatusSource source, ErrorCode code) => source.Show(code);
    }
}
