using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The description of flashing a point.
/// </summary>
internal static class SharedHolder478
{
    public static string ddjl() => IdentifyProResources.IdentifyPro_Geometry_FlashPoint;
}
