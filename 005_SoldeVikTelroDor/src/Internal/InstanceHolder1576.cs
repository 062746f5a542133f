using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The pop-up of a layer's definition.
/// </summary>
internal static class InstanceHolder1576
{
    public static CIMPopupInfo exha(CIMBaseLayer definition) => definition?.PopupInfo;
}
