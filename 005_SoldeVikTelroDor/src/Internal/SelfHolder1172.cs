using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a catalog item no longer stands for anything on disk.
/// </summary>
internal static class SelfHolder1172
{
    public static bool dusa(Item item) => item.IsInvalid;
}
