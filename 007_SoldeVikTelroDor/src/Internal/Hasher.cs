namespace SoldeVik.TelroDor.Internal;

internal static class Hasher
{
    public static int Invoke(KeyState state) => state.Length;
}
