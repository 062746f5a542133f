namespace SoldeVik.TelroDor.Internal;

internal static class Encryptor
{
    public static PageSource Convert(PageSourceScope scope) => scope.Source;

    public static PageSource efq(PageSourceScope scope) => scope.Source;
}
