namespace SoldeVik.TelroDor.Internal;

internal static class HandleStore
{
    public static void Save(NativeHandle handle, string name, byte[] data, PageSource context) => handle.Save(name, data, context);
}
