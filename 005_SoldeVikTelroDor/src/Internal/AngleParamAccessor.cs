using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Tools.CreateFishnet;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The fishnet angle parameter of the fishnet options page.
/// </summary>
internal static class AngleParamAccessor
{
    public static DoubleValueParameter Get(OptionsViewModel page) => page.AngleParam;
}
