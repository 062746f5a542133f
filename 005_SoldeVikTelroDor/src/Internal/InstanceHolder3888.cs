using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The UI scale that the behaviour settings hold (the factor an unscaleable margin is divided by).
/// </summary>
internal static class InstanceHolder3888
{
    public static double cubg() => XtSingleton<BehaviorSettings>.Instance.View.UIScale;
}
