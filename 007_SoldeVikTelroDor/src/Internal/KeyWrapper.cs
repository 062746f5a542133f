namespace SoldeVik.TelroDor.Internal;

internal static class KeyWrapper
{
    public static KeyState Invoke(bd session, byte[] key, byte[] input, string id) => session.OpenStream(key, input, id);
}
