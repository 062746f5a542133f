namespace SoldeVik.TelroDor.Internal;

internal static class ObjectIdentity
{
    public static PageSource emm(PageSourceScope scope) => scope.Source;
}
