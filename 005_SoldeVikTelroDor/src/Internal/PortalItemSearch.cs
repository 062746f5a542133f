/*
 * Returns the URI of the portal that ArcGIS Pro currently has active, as a string, read fresh on
 * each call.
 */
using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PortalItemSearch
    {
        public static string GetCurrentSelectionText()
        {
            return ArcGISPortalManager.Current.GetActivePortal().PortalUri.ToString();
        }
    }
}
