using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The number of rows of a selection.
/// </summary>
internal static class InstanceHolder06412
{
    public static long dtbe(Selection selection) => selection.GetCount();
}
