using SoldeVik.TelroDor.Tools.Resources;

namespace SoldeVik.TelroDor.Internal;

internal static class aoso
{
    public static string fdku() => Resource.Export2Html_Message;
}
