using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The pop-up of a standalone table's definition.
/// </summary>
internal static class InstanceHolder1586
{
    public static CIMPopupInfo exhc(CIMStandaloneTable definition) => definition?.PopupInfo;
}
