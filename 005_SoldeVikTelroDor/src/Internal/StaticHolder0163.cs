using SoldeVik.TelroDor.Tools.Settings;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether existing outputs may be overwritten.
/// </summary>
internal static class StaticHolder0163
{
    public static bool dois(BehaviorSettings settings) => settings.OverwriteExistingOutputDataset;
}
