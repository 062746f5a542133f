/*
 * Extension method that turns an IStandaloneTable wrapper back into the host's StandaloneTable by
 * going through ProxyHelper.
 */
using ArcGIS.Desktop.Mapping;


namespace SoldeVik.TelroDor.Objects
{
    internal static class StandaloneTableHelper
    {

        public static ArcGIS.Desktop.Mapping.StandaloneTable GetOriginStandaloneTable(this IStandaloneTable standaloneTable)
        {
            // The explicit cast throws InvalidCastException when the wrapper does not implement
            // IProxy.
            return ProxyHelper.GetOrigin<ArcGIS.Desktop.Mapping.StandaloneTable>((IProxy)standaloneTable);
        }

    }
}
