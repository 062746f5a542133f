namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder237
{
    public static int cqnw(global::Licensing.ILicenseService service, string code, global::Licensing.ILicenseData license, string text1, string text2, string text3, string text4, double number) => service.Register(code, license, text1, text2, text3, text4, number);
}
