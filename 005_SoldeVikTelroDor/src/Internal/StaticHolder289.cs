using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A data grid cell's item.
/// </summary>
internal static class StaticHolder289
{
    public static object cwtw(DataGridCell cell) => cell.DataContext;
}
