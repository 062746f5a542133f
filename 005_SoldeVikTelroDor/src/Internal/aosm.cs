using SoldeVik.TelroDor.Tools.Resources;

namespace SoldeVik.TelroDor.Internal;

internal static class aosm
{
    public static string fdkq() => Resource.Export2Html_DisplayName;
}
