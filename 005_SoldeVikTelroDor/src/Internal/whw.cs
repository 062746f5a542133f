using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the object ids of a query filter.
/// </summary>
internal static class whw
{
    public static void dsps(QueryFilter filter, IReadOnlyList<long> objectIds) => filter.ObjectIDs = objectIds;
}
