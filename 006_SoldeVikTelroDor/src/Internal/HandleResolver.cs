namespace SoldeVik.TelroDor.Internal
{
    internal static class HandleResolver
    {
        public static nint yia(HandleSource source, byte[] buffer) => source.Pin(buffer);
    }
}
