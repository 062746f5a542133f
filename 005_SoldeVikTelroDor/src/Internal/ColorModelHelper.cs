using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The definition of a colour that a style item is made from: its CIM JSON.
/// </summary>
internal static class ColorModelHelper
{
    public static string GetColorModel(CIMColor color) => color.ToJson();
}
