using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a standalone table is editable.
/// </summary>
internal static class StandaloneTableEditReader
{
    public static bool Read(StandaloneTable member) => member.IsEditable;
}
