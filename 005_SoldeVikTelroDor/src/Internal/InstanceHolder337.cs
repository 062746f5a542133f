using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The object ids of a selection.
/// </summary>
internal static class InstanceHolder337
{
    public static IReadOnlyList<long> ebhu(Selection selection) => selection.GetObjectIDs();
}
