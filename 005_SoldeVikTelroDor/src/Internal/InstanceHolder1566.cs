using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the pop-up of a standalone table's definition.
/// </summary>
internal static class InstanceHolder1566
{
    public static void exgy(CIMStandaloneTable definition, CIMPopupInfo popupInfo) => definition.PopupInfo = popupInfo;
}
