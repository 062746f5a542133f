using System;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The path of a datastore.
/// </summary>
internal static class vtu
{
    public static Uri drnq(Datastore datastore) => datastore.GetPath();
}
