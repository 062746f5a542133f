namespace SoldeVik.TelroDor.Internal;

internal static class PathFormatter
{
    public static string ere(string label, string path) => SessionRegistry.BuildSessionKey(label, path);
}
