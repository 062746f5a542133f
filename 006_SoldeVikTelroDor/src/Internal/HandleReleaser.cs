namespace SoldeVik.TelroDor.Internal
{
    internal static class HandleReleaser
    {
        public static void yig(HandleSource source) => source.Free();
    }
}
