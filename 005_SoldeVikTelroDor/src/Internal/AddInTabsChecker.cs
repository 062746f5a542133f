using SoldeVik.TelroDor.Tools.Settings;

namespace SoldeVik.TelroDor.Internal;

internal static class AddInTabsChecker
{
    public static bool IsEnabled(BehaviorSettings settings) => settings.AddXToolsCommandsToEsriTabs;
}
