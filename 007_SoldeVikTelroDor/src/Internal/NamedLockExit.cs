namespace SoldeVik.TelroDor.Internal;

internal static class NamedLockExit
{
    public static void Run(string name) => StoreContext.SaveEntry(name);
}
