using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Portal;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Searches the content of the host's active portal: the items the query finds, in the extent when one is given,
    /// sorted as asked, <paramref name="num"/> of them from the (1-based) <paramref name="start"/>. No active portal: none.
    /// </summary>
    internal static class PortalSearch
    {
        public static async Task<PortalItem[]> SearchAsync(string key, Envelope extent, string sortField, string sortOrder, int start, int num)
        {
            ArcGISPortal portal = ArcGISPortalManager.Current.GetActivePortal();
            if (portal == null)
            {
                return [];
            }

            var query = new PortalQueryParameters(key ?? string.Empty)
            {
                Extent = extent,
                SortField = sortField,
                SortOrder = sortOrder,
                StartIndex = start,
                Limit = num
            };
            PortalQueryResultSet<PortalItem> result = await portal.SearchForContentAsync(query);
            return result.Results.ToArray();
        }
    }
}
