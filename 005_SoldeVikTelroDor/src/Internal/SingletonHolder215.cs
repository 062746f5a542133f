
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of a polygon's area.
/// </summary>
internal static class SingletonHolder215
{
    public static string GetCaption() => InfoType.General_Area;
}
