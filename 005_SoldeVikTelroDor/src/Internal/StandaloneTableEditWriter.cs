using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a standalone table editable or not.
/// </summary>
internal static class StandaloneTableEditWriter
{
    public static void Write(StandaloneTable member, bool editable) => member.SetEditable(editable);
}
