namespace SoldeVik.TelroDor.Internal;

internal static class ChildFactory
{
    public static ResourceSession Create(ResourceSession session, string name, int count) => session.Attach(name, count);
}
