namespace SoldeVik.TelroDor.Internal;

internal static class Encryptor
{
    public static PageSource efq(PageSourceScope scope) => scope.Source;
}
