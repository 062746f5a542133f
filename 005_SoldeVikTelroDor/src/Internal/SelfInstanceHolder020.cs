using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder020
{
    public static SelectionCombinationMethod fboc(WriteMode mode) => (SelectionCombinationMethod)(int)mode;
}
