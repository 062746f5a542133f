namespace SoldeVik.TelroDor.Internal;

internal static class BlockTransformer
{
    public static byte[] Invoke(KeyState state, int count) => state.Read(count);
}
