using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the pop-up of a layer's definition.
/// </summary>
internal static class InstanceHolder1556
{
    public static void exgw(CIMBaseLayer definition, CIMPopupInfo popupInfo) => definition.PopupInfo = popupInfo;
}
