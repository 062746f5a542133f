using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The description of flashing a part of a line or polygon.
/// </summary>
internal static class SharedHolder477
{
    public static string ddjj() => IdentifyProResources.IdentifyPro_Geometry_FlashPart;
}
