namespace SoldeVik.TelroDor.Internal;

internal static class Encryptor
{
    public static PageSource Convert(PageSourceScope scope) => scope.Source;

}
