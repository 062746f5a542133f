using System.Resources;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.ArcGISPro
{
    // The module's strings (the names of the tools whose runs TelroDorModule leaves to their own notifications).
    // Its .resx is gone: each string reads as null (AbsentResourceManager).
    internal static class LocalResources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager => resourceManager ??= new AbsentResourceManager("SoldeVik.TelroDor.ArcGISPro.LocalResources", typeof(LocalResources).Assembly);

        internal static string NotificationToolNameSurfaceMetersCaption => ResourceManager.GetString(nameof(NotificationToolNameSurfaceMetersCaption));

        internal static string NotificationToolNamePlanMetersCaption => ResourceManager.GetString(nameof(NotificationToolNamePlanMetersCaption));

        internal static string NotificationToolNameUnderwaterMetersCaption => ResourceManager.GetString(nameof(NotificationToolNameUnderwaterMetersCaption));

        internal static string NotificationToolNameProximityOverheadPowerLinesCaption => ResourceManager.GetString(nameof(NotificationToolNameProximityOverheadPowerLinesCaption));

        internal static string NotificationToolNameProximityUndergroundPowerLinesCaption => ResourceManager.GetString(nameof(NotificationToolNameProximityUndergroundPowerLinesCaption));
    }
}
