namespace SoldeVik.TelroDor.Internal;

internal static class Binder
{
    public static void eni(PageSource source, string name, byte[] data) => source.WriteData(name, data);
}
