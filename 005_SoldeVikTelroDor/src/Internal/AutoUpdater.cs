using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal;

internal static class AutoUpdater
{
    public static string ProductSdkVersion => typeof(FrameworkApplication).Assembly.GetName().Version?.ToString();
}
