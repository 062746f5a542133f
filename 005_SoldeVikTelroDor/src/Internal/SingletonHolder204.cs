
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of a polygon's length (its perimeter).
/// </summary>
internal static class SingletonHolder204
{
    public static string GetCaption() => InfoType.General_Length;
}
