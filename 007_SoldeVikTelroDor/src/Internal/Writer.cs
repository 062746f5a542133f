namespace SoldeVik.TelroDor.Internal;

internal static class Writer
{
    public static void ens(ResourceSession session, string name, byte[] data, PageSourceScope scope) => session.SaveData(name, data, scope);
}
