using SoldeVik.TelroDor.Tools.Resources;

namespace SoldeVik.TelroDor.Internal;

internal static class aosn
{
    public static string fdks() => Resource.Export2Html_ToolTip;
}
